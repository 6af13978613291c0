/*
 * Marks the sibling Image's layout, vertices and material dirty every frame, so it is rebuilt each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageDirtyer : MonoBehaviour
{
    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        image.SetAllDirty();
    }
}
