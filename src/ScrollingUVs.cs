/*
 * Scrolls one material's texture by adding uvAnimationRate per second to an offset each frame.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour {
    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
  
    Vector2 uvOffset = Vector2.zero;
  
    void LateUpdate() { 
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        // The offset keeps advancing while hidden, and only the write is skipped.
        if(renderer.enabled) {
            renderer.materials[ materialIndex ].SetTextureOffset( textureName, uvOffset );
        }
    }
}
