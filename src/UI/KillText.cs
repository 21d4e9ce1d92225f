/*
 * Shows a random phrase from texts on its TextMeshPro label and plays the attached Animation. When
 * AnimationEnded is called, it destroys its own GameObject. The label is cleared on wake and on
 * disable.
 */
using UnityEngine;
using TMPro;
using Random = UnityEngine.Random;

public class KillText : MonoBehaviour
{
    private readonly string[] texts = {"ON FIRE!","TRIPLE KILL!","SLICED!","UNSTOPPABLE!","CUTTING!"};
    private TextMeshProUGUI killText;
    private Animation anim;
    [SerializeField] private GameObject smileyAnim;
    
    [SerializeField] private Sprite[] emojis;

    private void Awake()
    {
        // Calling OnEnable here sets killText before it is cleared. Unity still calls OnEnable
        // itself after Awake.
        OnEnable();
        killText.text = "";
    }

    private void OnEnable()
    {
        killText = GetComponent<TextMeshProUGUI>();
        anim = GetComponent<Animation>();
    }

    private void OnDisable()
    {
        killText.text = "";
    }

    private void PlayAnimation()
    {
        killText.text = texts[Random.Range(0, texts.Length)];
        anim.Play();
    }

    public void AnimationEnded()
    {
        Destroy(gameObject);
    }
}
