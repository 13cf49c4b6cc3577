// Stand-in for the BitmapFontScaling UI helper. With no fonts to measure, it keeps the scale.
using UnityEngine;

public class BitmapFontScaling : MonoBehaviour
{
	public void OnValidate()
	{
	}
}
