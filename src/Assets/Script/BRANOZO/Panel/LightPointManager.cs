/*
 * Every Speed seconds, starting at once, spawns Count LightPoint prefabs under this object; each
 * one returns itself through UIManage when its move finishes.
 */
using UnityEngine;

public class LightPointManager : MonoBehaviour
{

    public int Count = 3;
    public float Speed = 1f;

    // Use this for initialization   
    void Start()
    {
        InvokeRepeating("LoadLightPoint", 0, this.Speed);
    }

    private void LoadLightPoint()
    {
        for (int i = 0; i < this.Count; i++)
        {
            string path = "Prefabs/Anims/LightPoint";
            GameObject obj = UIManage.Instance.ShowPrefabs(path, this.gameObject);
        }
    }
}
