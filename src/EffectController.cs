using System.Collections;
using UnityEngine;

/// <summary>
/// Places the named effect (the prefab UIGroup/name, pooled when a pool was generated for it).
/// </summary>
public static class EffectController
{
	// エフェクトの生成
	// parameters[0]: 表示時間(秒)、負の値なら呼び出し側が終了させる
	public static GameObject Add(string name, Vector3 position, bool onCanvas, float[] parameters)
	{
		GameObject effect = Utility.MakeInstance("UIGroup/" + name);
		if(onCanvas) {
			effect.transform.SetParent(SceneController.UICanvasObject.transform);
		}
		effect.transform.position = position;
		if(parameters.Length > 0 && parameters[0] >= 0.0f) {
			SceneController.Current.StartCoroutine(Finish(effect, parameters[0]));
		}
		return effect;
	}

	// 表示時間が経過したエフェクトを終了させる
	private static IEnumerator Finish(GameObject effect, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if(effect != null && effect.activeSelf) Utility.FinishInstance(effect);
	}
}
