/*
 * Pause-screen backdrop that shows or hides by tweening a foreground sprite's alpha between 0 and
 * 0.7, with updateBlur as the setter that also records the current value. Tweens use estimated
 * time, so they run in real time regardless of Time.timeScale. takeSnapshot captures the main
 * camera, with the cameras in camerasToIgnore switched off, into this renderer's texture before
 * fading in. Hiding fades from the current value, then disables the renderer and runs the optional
 * callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GamePausedBackground : MonoBehaviour {

    [SerializeField]
    private List<Camera> camerasToIgnore;

    private Action callbackAction;

    private float showDuration = 0.5f;
    private float hideDuration = 0.5f;    
    private float _actualBlur;    
    private float _maxBlur = 0.7f; 

    [SerializeField]
    private tk2dSprite _foregroundSprite;
    private float _oldAlpha;

    public void Start() {
        // Stays hidden until takeSnapshot enables it.
        renderer.enabled = false;
    }

    public LTDescr showBlurredBackground() {	
        _oldAlpha = 0f;
        return LeanTween.value(gameObject, updateBlur, _oldAlpha, _maxBlur, showDuration).setUseEstimatedTime(true);
    }    

    public LTDescr hideBlurredBackground(Action callback = null) {        
        callbackAction = callback;
        // Starts from _actualBlur rather than the maximum, so hiding during a fade-in continues
        // from the current alpha.
        return LeanTween.value(gameObject, updateBlur, _actualBlur, _oldAlpha, hideDuration)
                        .setUseEstimatedTime(true)
                        .setOnComplete(readyToHideBackground);                                
    }        

    private IEnumerator takeSnapshot() {
        foreach(Camera cam in camerasToIgnore) {
            cam.enabled = false;
        }
        yield return new WaitForEndOfFrame();               

        Texture2D tex = captureImage(Camera.main, Screen.width, Screen.height);
        renderer.material.SetTexture("_MainTex", tex);
        renderer.enabled = true;

        foreach(Camera cam in camerasToIgnore) {
            cam.enabled = true;
        }

        LeanTween.value(gameObject, updateBlur, 0f, _maxBlur, showDuration).setUseEstimatedTime(true);
    }    

    private void updateBlur(float value) {
        Color color = _foregroundSprite.color;
        color.a = value;
        _foregroundSprite.color = color;
        _actualBlur = value;
    }

    private void readyToHideBackground() {        
        renderer.enabled = false;
        if (callbackAction != null) {
            callbackAction();
        }
    }

    public Texture2D captureImage(Camera camera, int width, int height, Quaternion? rotation = null, Vector3? position = null){
        Texture2D texToCopy = new Texture2D(width, height);
        if (rotation.HasValue) {
            camera.transform.rotation = rotation.Value;
        }
        if (position.HasValue) {                                                
            camera.transform.position = position.Value;
        }        
        camera.Render();
        // With no target texture this sets the active render texture to null, so ReadPixels copies
        // from the screen.
        RenderTexture.active = camera.targetTexture;        
        texToCopy.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texToCopy.Apply();
        RenderTexture.active = null;
        return texToCopy;
    }        
}
