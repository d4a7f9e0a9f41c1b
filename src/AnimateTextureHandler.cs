/*
 * Plays a sprite-sheet animation by stepping the material's texture offset across a tilesX by
 * tilesY grid over duration seconds, then destroys the object. Start first shifts and turns the
 * object relative to its spawn pose, then starts the coroutine. The coroutine sets the tile scale
 * once, then moves one tile at a time, left to right along each row and from the top row down.
 */
using UnityEngine;
using System.Collections;

public class AnimateTextureHandler : MonoBehaviour
{
    public float duration;
    public int tilesX;
    public int tilesY;
    public Vector3 spawnOffset = Vector3.zero;
    public float spawnEulerRotY = 90f;

    Vector2 currTextureOffset = Vector2.zero;

    void Start()
    {
        // The offset is rotated by the current rotation, so it is applied in the object's local
        // frame, before the extra yaw on the next line.
        transform.position += transform.rotation * spawnOffset;
        transform.rotation = Quaternion.Euler(0f, spawnEulerRotY, 0f) * transform.rotation;

        StartCoroutine("Animate_Texture");
    }

    IEnumerator Animate_Texture()
    {
        float accumTime = 0f;

        float stepOffsetX = 1f / tilesX;
        float stepOffsetY = 1f / tilesY;

        // Seconds per tile, which is duration divided by the tile count; e.g. duration 2 with 4x2
        // tiles gives 2 * 0.25 * 0.5 = 0.25.
        float animateStep = duration * stepOffsetX * stepOffsetY;
        // 다음 tile로 동작 시간.

        float textureSetTime = 0f;

        int currTileX = 0;
        // Texture V grows upward, so an offset of (tilesY - 1) * stepOffsetY shows the top row
        // first.
        int currTileY = tilesY - 1;

        transform.renderer.material.mainTextureScale = new Vector2(stepOffsetX, stepOffsetY);
        
        currTextureOffset.x = 0f;
        currTextureOffset.y = currTileY * stepOffsetY;

        while (accumTime < duration)
        {
          transform.renderer.material.mainTextureOffset = currTextureOffset;

            yield return null;

            accumTime += Time.deltaTime;

            if (accumTime - textureSetTime > animateStep)
            {
                if (currTileX == tilesX - 1)
                {
                    currTileX = 0;
                    // After the last column the animation wraps to column 0 of the next row down,
                    // and the bottom row is held once it is reached.
                    currTileY = Mathf.Max(currTileY - 1, 0);
                }
                else
                {
                    ++currTileX;
                }

                currTextureOffset.x = currTileX * stepOffsetX;
                currTextureOffset.y = currTileY * stepOffsetY;

                textureSetTime = accumTime;
            }
        }

        Destroy(transform.gameObject);
    }
}
