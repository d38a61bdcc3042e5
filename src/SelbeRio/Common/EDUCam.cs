/*
 * Keeps the attached camera's view at 16:9 by shrinking and centring its normalized viewport rect.
 * It also exposes itself through Instance, set in Awake so the last one awakened wins, and exposes
 * the current mouse position.
 */
using UnityEngine;

namespace SelbeRio.Common
{
public class EDUCam : MonoBehaviour {
	
	public static EDUCam Instance;

    private float targetaspect = 16.0f/9.0f;
    public Camera attachedCamera;
    public bool levelLoadRequested = false;
    public Vector3 mousePosition { get => getMousePosition(); }

    void Awake () {
        attachedCamera = this.GetComponent<Camera>();
		Instance = this;
        updateAspect();
    }

    public void updateAspect() {
        updateAspect(Screen.width, Screen.height);
    }

    public void updateAspect(int sWidth, int sHeight) {
        //Aici se face letterboxing-ul de la tutorialul de pe http://gamedevelopment.tutsplus.com/tutorials/how-to-adapt-the-game-for-different-screen-sizes--gamedev-7360
        float windowaspect = (float)sWidth / (float)sHeight;
        // Below 1, the window is narrower than 16:9 and bars go top and bottom: 1024x768 gives
        // 0.75, so height is 0.75 and y is 0.125. Above 1, bars go left and right: 2560x1080 gives
        // a scalewidth of 0.75 and an x of 0.125.
        float scaleheight = windowaspect / targetaspect;
        if(scaleheight < 1.0f) {  
            Rect rect = attachedCamera.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            attachedCamera.rect = rect;
        } else {
            float scalewidth = 1.0f / scaleheight;
            Rect rect = attachedCamera.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            attachedCamera.rect = rect;
        }
    }

	private Vector3 getMousePosition() {
		return Input.mousePosition;
	}

    void Update()
    {

    }
}
}
