/*
 * Scrolls one material's texture on a skinned mesh by copying the public offset into it every
 * frame.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {
    /// <summary>
    /// 从0开始数表情的贴图序号
    /// </summary>
    public int emojiMaterialIndex = 1;

    Material material;
    public Vector2 offset;

    void Awake() {
        SkinnedMeshRenderer mr = this.gameObject.GetComponent<SkinnedMeshRenderer>();
        material = mr.materials[emojiMaterialIndex];
    }

    void Update() {
        material.mainTextureOffset = offset;
    }
}
