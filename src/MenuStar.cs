using UnityEngine;

public class MenuStar : MonoBehaviour
{
	public SpriteColorAdjuster spriteAdjuster;
}
