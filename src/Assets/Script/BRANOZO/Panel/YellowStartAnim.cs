using UnityEngine;

public class YellowStartAnim : MonoBehaviour
{

    public UISpriteAnimation anim;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys itself once the sprite animation stops, then frees assets no longer referenced.
        if (!anim.isPlaying)
        {
            NGUITools.Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();
        }
    }
}
