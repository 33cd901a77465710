/*
 * On Start, creates one sprite through an instantiated SpriteManager prefab and puts it on draw
 * layer 1, then instantiates a second sprite prefab and plays its first animation.
 */
using UnityEngine;

public class CSTest_SM2 : MonoBehaviour
{
    [SerializeField]
    GameObject obj_Sprite;
    [SerializeField]
    GameObject obj_Sprite_MG;
    [SerializeField]
    GameObject obj_Sprite_02;

    void Start()
    {
        if (obj_Sprite != null && obj_Sprite_MG)
        {
            GameObject spriteManagerGo = (GameObject)Object.Instantiate(obj_Sprite_MG, Vector3.zero, Quaternion.identity);
            if (spriteManagerGo != null)
            {
                SpriteManager spriteMG = spriteManagerGo.GetComponent<SpriteManager>();
                SpriteRoot spriteRoot = spriteMG.CreateSprite(obj_Sprite);     // 생성
                if (spriteRoot != null)
                {
                    PackedSprite pSprite = spriteRoot.gameObject.GetComponent<PackedSprite>();
                    pSprite.SetDrawLayer(1);
                }
            }
        }

        // Unlike the first block this has no null check, so obj_Sprite_02 must be assigned and
        // carry a PackedSprite, or Start throws.
        GameObject obj = (GameObject)Object.Instantiate(obj_Sprite_02, Vector3.zero, Quaternion.identity);
        obj.GetComponent<PackedSprite>().PlayAnim(0);



    }
}
