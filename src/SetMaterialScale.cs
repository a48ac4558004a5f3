/*
 * At startup, tiles the main texture to match the object's local X and Y scale.
 */
using System;
using UnityEngine;
[Serializable]
public class SetMaterialScale : MonoBehaviour
{
    public void Start()
    {
        renderer.material.SetTextureScale("_MainTex", new Vector2(transform.localScale.x, transform.localScale.y));
    }
    public virtual void Main()
    {
    }
}
