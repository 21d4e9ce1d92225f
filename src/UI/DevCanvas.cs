using VELMELIX.Core;
using UnityEngine;
namespace VELMELIX.UI
{
	public class DevCanvas : MonoBehaviour
	{
		private Transform first;
		private float deltaTime;
		private void Awake()
		{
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
		}
		public void ChangeTheme()
		{
		}
		public void SubStages()
		{
		}
		public void Outline()
		{
		}
		public void PP()
		{
		}
		public void SetTargetFrameRate()
		{
		}
		private void Update()
		{
		}
		private void OnGUI()
		{
		}
	}
}
