using UnityEngine;
using UnityEngine.UI;

/* 
	This component will scale a sprite to be the proper size. Attach it to your game objects that need sprites scaled.
*/
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteScaler : MonoBehaviour {
    /// <summary>
    /// Scales the sprite to the main camera's orthographic view; needs Camera.main and an assigned
    /// sprite.
    /// </summary>
    public bool KeepAspectRatio; //if the aspect ratio isn't kept the sprite will be streched to fit the screen
    public bool ExecuteOnUpdate = true; //if false it executes once on start, setting true will update very frame witch could be quite heavy

    void Start(){
        Resize(KeepAspectRatio);
    }

    /// <summary>
    /// Runs at the physics step rate.
    /// </summary>
    void FixedUpdate(){
        if (ExecuteOnUpdate){
            Resize(KeepAspectRatio);
        }
    }

    private void Resize(bool keepAspect = false){
		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		transform.localScale = new Vector3(1, 1, 1);//Temp reset localScale

        //world-units the current sprite takes
        //sprite bounds are already in world-units
        float spriteWidth = sr.sprite.bounds.size.x;
        float spriteHeight = sr.sprite.bounds.size.y;

        //camera-units into unity scale conversions

        float camHeight = Camera.main.orthographicSize * 2;
        // Visible height times screen aspect: orthographicSize 5 on 1920x1080 gives 10 by about
        // 17.78.
        float camWidth = camHeight / Screen.height * Screen.width;

        //init results
        Vector3 sizeResult = new Vector3(1, 1, 1);

        // keeping aspect ratio of the sprite to not stretch it
        if (keepAspect){
            //the new scale based on the width-thing
            if (camWidth / spriteWidth > camHeight / spriteHeight){
                sizeResult.x = camWidth / spriteWidth;
                sizeResult.y = sizeResult.x;
				
            }else{
                sizeResult.y = camHeight / spriteHeight;
                sizeResult.x = sizeResult.y;
            }

        }else{
            sizeResult.x = camWidth / spriteWidth;
            sizeResult.y = camHeight / spriteHeight;
        }
		
        transform.localScale = sizeResult;
    }
}
