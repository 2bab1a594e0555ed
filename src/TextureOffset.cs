/*
 * Scrolls the renderer's main texture diagonally at scrollSpeed per second of game time, e.g. an
 * offset of 1 after 100 seconds.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.01f;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offsetAnimation = Time.time * scrollSpeed;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offsetAnimation, offsetAnimation));
    }
}
