/*
 * Makes a coin's sprite pulse without end between two named colours and gives it a random starting
 * rotation. Each tween's completion starts the opposite tween, so the two methods loop.
 */
using UnityEngine;

public class GameEditorCoin : MonoBehaviour {

	private Color color_a;
	private Color color_b;
	public tk2dSprite sprite;
	
	// Use this for initialization
	void Start () {
		color_a = GameModel.Instance.getColorForKey("coin_a");
		color_b = GameModel.Instance.getColorForKey("coin_b");
			
		sprite.color = color_a;
		toDarkColor();
		
		transform.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(-180,180)));
	}
	
	private void changeColor(float value)
	{
		// A value of 0 gives color_a and 1 gives color_b.
		sprite.color = Color.Lerp(color_a, color_b, value);
	}
	
	private void toDarkColor()
	{
		float duration = 3f;
		// Eases from color_b to color_a over 3 seconds, then chains to the reverse tween.
		LeanTween.value(gameObject, changeColor, 1F, 0F, duration).
			setOnComplete(toToBrightColor).
				setEase(LeanTweenType.easeInOutSine);
	}
	
	private void toToBrightColor()
	{
		float duration = 3f;
		LeanTween.value(gameObject, changeColor, 0F, 1F, duration).
			setOnComplete(toDarkColor).
				setEase(LeanTweenType.easeInOutSine);
	}
		
}
