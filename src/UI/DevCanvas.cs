/*
 * Debug-only overlay whose buttons toggle AI and outlines, advance the theme and set the frame
 * rate to 60. It also draws a smoothed frame-time and fps readout. Awake hides the whole object
 * unless GameManager's debug flag is set.
 */
using EPOOutline;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using VELMELIX.Save;
using UnityEngine;
namespace VELMELIX.UI
{
	public class DevCanvas : MonoBehaviour
	{
		private Transform first;
		private float deltaTime;
		private void Awake()
		{
			gameObject.SetActive(GameManager.IsDebug);
		}
		private void F()
		{
		}
		public void SetABC(int index)
		{
		}
		public void SetCBA(int index)
		{
		}
		public void SetAIActive()
		{
			foreach (var ai in FindObjectsOfType<AIBehaviourHandler>())
				ai.enabled = !ai.enabled;
		}
		public void ChangeTheme()
		{
			// Stores the next theme index and reloads the current level.
			PlayerPrefs.SetInt("CurrentTheme", SaveSystem.CurrentThemeIndex + 1);
			GameManager.Restart();
		}
		public void SubStages()
		{
		}
		public void Outline()
		{
			foreach (var outline in FindObjectsOfType<Outlinable>())
				outline.enabled = !outline.enabled;
		}
		public void PP()
		{
		}
		public void SetTargetFrameRate()
		{
			Application.targetFrameRate = 60;
		}
		private void Update()
		{
			// Exponential moving average with weight 0.1: from 20 ms, a 30 ms frame moves it to 21
			// ms.
			deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
		}
		private void OnGUI()
		{
			// The fps value is the reciprocal of the smoothed time, so 0.0167 s shows as 16.7 ms
			// (60 fps).
			GUI.Label(new Rect(10, 10, 300, 40), $"{deltaTime * 1000f:0.0} ms ({1f / deltaTime:0.} fps)");
		}
	}
}
