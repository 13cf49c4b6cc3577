/*
 * A reusable chain counter shown on the UI canvas. Initialize creates the instance, attaches a
 * Num_Chain effect as its child and hides it. Each Appear moves it, writes the number with digit
 * grouping and restarts the Nc_In animation from its first frame. Nothing in it hides the counter
 * on a timer, so it stays visible until the caller runs Disappear.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChainNumber : TaskObject
{
	/// <summary>
	/// Assigned only in Initialize; Appear and Disappear dereference it, so instances must come
	/// from Initialize.
	/// </summary>
	private GameObject		effect;

	//---------------------------------------------------------------------------
	// Awake()
	//---------------------------------------------------------------------------
	private void Awake()
	{
	}

	//---------------------------------------------------------------------------
	// Start()
	//---------------------------------------------------------------------------
	private void Start()
	{
	}

	// ========================================
	// プレイ中処理
	// ========================================
	//---------------------------------------------------------------------------
	// Update()
	//---------------------------------------------------------------------------
	private void Update()
	{
		// リジューム＆システムポーズ中なら終了
		if( CheckPause() == true )
		{
			// Apart from the pause check there is no per-frame work; visibility changes only
			// through Appear and Disappear.
			return;
		}
	}

	// ========================================
	// 出現
	// ========================================
	//---------------------------------------------------------------------------
	// Appear()
	//---------------------------------------------------------------------------
	public void Appear( int number, Vector2 position )
	{
		// The effect is switched off while its position and text change and switched on again
		// afterwards.
		effect.SetActive( false );
		transform.position = position;

		// The "#,0" format groups thousands and keeps one digit for zero: 12345 shows as "12,345"
		// and 0 as "0".
		effect.GetComponent<Text>().text = string.Format("{0:#,0}", number );
		effect.SetActive( true );

		// Playing at normalized time 0 on layer 0 restarts the clip from the start, even when it
		// is already playing from an earlier Appear.
		effect.GetComponent<Animator> ().Play("Nc_In",0,0.0f);
	}

	// ========================================
	// 消滅
	// ========================================
	//---------------------------------------------------------------------------
	// Disappear()
	//---------------------------------------------------------------------------
	public void Disappear()
	{
		effect.SetActive( false );
	}
	
	// ================================================================================
	// インスタンス生成
	// ================================================================================
	//---------------------------------------------------------------------------
	// Initialize()
	//---------------------------------------------------------------------------
	public static ChainNumber Initialize( )
	{
		ChainNumber instance = Utility.MakeInstance<ChainNumber>( "Prefab/ChainNumber" );

		instance.transform.SetParent( SceneController.UICanvasObject.transform );

		// The effect is made at the instance's position and then reparented, so it moves whenever
		// Appear sets transform.position.
		instance.effect = EffectController.Add
			( 
			"Num_Chain", 
			instance.transform.position, 
			false, 
			new float[] { -1f } 
			);
		instance.effect.transform.SetParent( instance.transform );

		// Hidden until the first Appear.
		instance.Disappear();
		return instance;
	}
}
