/*
 * Shows one level-number marker as green when played or gray otherwise by swapping its Image
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelGroupNumber : MonoBehaviour
{
    private Image image;
    [SerializeField] private Sprite green;
    [SerializeField] private Sprite gray;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void SetImage(bool played)
    {
        image.sprite = played ? green : gray;
    }
}
