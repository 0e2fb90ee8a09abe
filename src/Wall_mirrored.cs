/*
 * Each frame, while the mirrored wall has no atlas, copies the atlas and sprite name from the
 * original; afterwards it logs a message every frame.
 */
using UnityEngine;

public class Wall_mirrored : MonoBehaviour {
    public UISprite wall_orignal;
    public UISprite wall_mirrored;

    void Update () {
        if(wall_mirrored.atlas == null){
            wall_mirrored.atlas = wall_orignal.atlas;
            wall_mirrored.spriteName = wall_orignal.spriteName;
        }else{
            Debug.Log("牆壁設定完成");
        }
    }
}
