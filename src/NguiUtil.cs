/*
 * Extension helpers for NGUI sprites, labels and widgets. Fade and blink run as coroutines on one
 * hidden host object that is made on first use and kept across scene loads, so callers need not be
 * active components themselves. Each helper returns at once, before its effect finishes.
 */
using System.Collections;

using UnityEngine;

public struct SpriteInfo{
	public string spriteName;
	public int width;
	public int height;
	
	public SpriteInfo(string _name, int _width, int _height){
		spriteName = _name;
		width = _width;
		height = _height;
	}
}

public static class NguiUtil{
	public static void SetSprite(this UISprite sprite, SpriteInfo info){
		sprite.spriteName = info.spriteName;
		sprite.width = info.width;
		sprite.height = info.height;
	}
	
	public static void SetText(this UILabel label, string text){
		label.text = text;	
	}
	
	public static void FadeIn(this UIWidget widget, float speed = 1){
		NguiUtilCoroutine.instance.StartCoroutine(NguiUtilCoroutine.instance.fade(widget,speed,0,1));
	}
	
	public static void FadeOut(this UIWidget widget, float speed = 1){
		NguiUtilCoroutine.instance.StartCoroutine(NguiUtilCoroutine.instance.fade(widget,speed,1,0));
	}
	
	/// <summary>
	/// Each loop fades in and then out, ending transparent. The defaults give three blinks, each
	/// half taking about half a second at speed 2.
	/// </summary>
	public static void Blink(this UIWidget widget, float speed = 2, int loop = 3){
		NguiUtilCoroutine.instance.StartCoroutine(NguiUtilCoroutine.instance.blink(widget, speed, loop));
	}
    
    public static void SetLocalizedText(this UILabel label, string text){
        label.text = TextLocalization.Language.text(text);
    }
}

public class NguiUtilCoroutine : MonoBehaviour{
	static NguiUtilCoroutine _instance;
	/// <summary>
	/// Creates the host on first access. The _init flag, not a null check, decides this, so
	/// creation happens only once.
	/// </summary>
	public static NguiUtilCoroutine instance{
		get{
			if(_init == false){
				_init = true;
				GameObject g = new GameObject();
				_instance = g.AddComponent<NguiUtilCoroutine>();
				GameObject.DontDestroyOnLoad(g);
			}
			return _instance;
		}
	}
	
	static bool _init;
	
	public IEnumerator fade(UIWidget widget, float speed, float start, float end){
		float timer = 0;
		// Stops once timer reaches 1. Lerp clamps, so the last frame sets exactly the end alpha
		// even if timer overshoots.
		while(timer < 1){
			timer += Time.deltaTime * speed;
			widget.alpha = Mathf.Lerp(start, end, timer);
			yield return null;	
		}
	}
	
	public IEnumerator blink(UIWidget widget, float speed, int loop){
		int i = 0;
		while(i < loop){
			float timer = 0;
			while(timer < 1){
				timer += Time.deltaTime * speed;
				widget.alpha = Mathf.Lerp(0, 1, timer);
				yield return null;	
			}
			timer = 0;
			while(timer < 1){
				timer += Time.deltaTime * speed;
				widget.alpha = Mathf.Lerp(1, 0, timer);
				yield return null;	
			} 
			i++;
		}
	}
}
