/*
 * A chain result number on the UI canvas that hides itself after a set count of unpaused frames.
 * Initialize creates the instance, attaches a Num_Chain_Result effect as its child and hides it.
 * Appear moves it, writes the number with digit grouping, shows it and starts a 30-frame
 * countdown. Update decrements that countdown and calls Disappear when it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChainResult : TaskObject
{
	private GameObject		effect;
	/// <summary>
	/// Unpaused frames left before the result hides; 0 means no countdown is running.
	/// </summary>
	private int 			appearTimer;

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
			return;
		}

		// Paused frames return earlier in Update, so they do not count. After Appear sets 30, the
		// thirtieth unpaused Update brings the value to 0 and hides the result.
		if( appearTimer > 0 )
		{
			appearTimer--;
			if( appearTimer == 0 )
			{
				Disappear();
			}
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
		effect.SetActive( false );
		transform.position = position;
		
		// "#,0" groups thousands: 4500 shows as "4,500".
		effect.GetComponent<Text>().text = string.Format("{0:#,0}", number );
		effect.SetActive( true );

		// Calling Appear again while the result is shown restarts the countdown at 30.
		appearTimer = 30;
	}

	// ========================================
	// 消滅
	// ========================================
	//---------------------------------------------------------------------------
	// Disappear()
	//---------------------------------------------------------------------------
	public void Disappear()
	{
		// The null check lets Disappear run before effect has been assigned.
		if( effect != null )
		{
			effect.SetActive( false );
		}
	}
	
	// ================================================================================
	// インスタンス生成
	// ================================================================================
	//---------------------------------------------------------------------------
	// Initialize()
	//---------------------------------------------------------------------------
	public static ChainResult Initialize( )
	{
		ChainResult instance = Utility.MakeInstance<ChainResult>( "Prefab/ChainResult" );

		instance.transform.SetParent( SceneController.UICanvasObject.transform );

		instance.effect = EffectController.Add
			( 
			"Num_Chain_Result", 
			instance.transform.position, 
			false, 
			new float[] { -1f } 
			);
		// Parented to the instance so Appear's position change carries the text with it.
		instance.effect.transform.SetParent( instance.transform );

		// Hidden until the first Appear.
		instance.Disappear();
		return instance;
	}
}
