/*
 * A coin marker that follows a block's on-screen position until it is collected, then adds its
 * Value to the game's coins and removes itself after a short animation. Both Initialize overloads
 * build it from the ChainCoin prefab under the UI canvas. The block overload leaves it in mode 0,
 * where Update keeps it on the block and vanishes it once the block is gone or inactive. The
 * position overload calls Release at once, which fires the popup trigger, credits the coins and
 * switches to mode 1, where Update vanishes it when ModeTimer reaches 25.
 */
using UnityEngine;

public class ChainCoin : TaskObject
{
	/// <summary>
	/// Every localScale write multiplies scale by this, so at 1 the scale field is used as is.
	/// </summary>
	private const float	defaultScale = 1f;

	public Block	block;
	public int		Value;
	private Homing	homing;
	private GameObject		effect;
	private float			scale;

	//---------------------------------------------------------------------------
	// Awake()
	//---------------------------------------------------------------------------
	private void Awake()
	{
		// Child object whose animator gets the popup trigger in Release.
		effect = transform.FindChild("Animation_ChainCoin_0").gameObject;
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
			// A paused frame skips ModePreProcess and ModePostProcess as well, so mode bookkeeping
			// stops with the coin.
			return;
		}
		
		// モード毎の前処理（状態遷移チェック）
		ModePreProcess();
		
		// モード毎の処理
		switch( Mode )
		{
		// 出現
		case 0:
			

			// Unity's == also reports a destroyed object as null, so a block destroyed under the
			// coin lands here too.
			if( block == null )
			{
				Vanish();
			}
			else
			{
				if( block.gameObject.activeSelf == false )
				{
					Vanish();
				}
				else
				{
					// The block's world position is scaled by 100 for the UI canvas the coin is
					// parented to; a block at (1.5, -2) puts the coin at (150, -200).
					transform.position = block.transform.position * 100f; // ほんとは本来 +0.75f するべきだが、第二描画面に出すので、高さを押さえる

					transform.localScale = new Vector2( scale * defaultScale, scale * defaultScale );
				}
			}
			
			break;
			
		// 獲得
		case 1:
			
			transform.localScale = new Vector2( scale * defaultScale, scale * defaultScale );
			
			// The exact match to 25 decides how long the collected coin stays on screen before it
			// is removed.
			if( ModeTimer == 25f )
			{	
				Vanish();
			}

			break;
		}
		
		// モード毎の後処理
		ModePostProcess();
	}

	// ========================================
	// 獲得
	// ========================================
	//---------------------------------------------------------------------------
	// Release()
	//---------------------------------------------------------------------------
	public void Release()
	{	
		Utility.SetAnimatorTrigger( effect, "popup" );

		GameController.AddCoin( Value );

		SetMode( 1 );
	}

	// ========================================
	// 消滅
	// ========================================
	//---------------------------------------------------------------------------
	// Vanish()
	//---------------------------------------------------------------------------
	public void Vanish()
	{	
		Utility.FinishInstance( gameObject );
	}

	// ================================================================================
	// インスタンス生成
	// ================================================================================
	//---------------------------------------------------------------------------
	// Initialize()
	//---------------------------------------------------------------------------
	public static ChainCoin Initialize( Block block, int value )
	{
		ChainCoin instance = Utility.MakeInstance<ChainCoin>( "Prefab/ChainCoin" );
		
		instance.block	= block;
		instance.Value	= value;
		
		// Same mapping as Update, so the coin sits on the block before its first Update runs.
		instance.transform.position  = block.transform.position * 100f; // ほんとは本来 +0.75f するべきだが、第二描画面に出すので、高さを押さえる
		instance.transform.SetParent( SceneController.UICanvasObject.transform );
		
		Utility.ResetAnimatorTrigger( instance.gameObject, "popup" );
		
		instance.scale = 1f;
		instance.transform.localScale = new Vector2( instance.scale * defaultScale, instance.scale * defaultScale );
		
		instance.SetMode( 0 );
		return instance;
	}

	/// <summary>
	/// Here the position is used as given, with no ×100 scaling, and the coin has no block to
	/// follow.
	/// </summary>
	public static ChainCoin Initialize( Vector2 position, int value )
	{
		ChainCoin instance = Utility.MakeInstance<ChainCoin>( "Prefab/ChainCoin" );
		
		instance.block	= null;
		instance.Value	= value;
		
		instance.transform.position = position;
		instance.transform.SetParent( SceneController.UICanvasObject.transform );
		
		Utility.ResetAnimatorTrigger( instance.gameObject, "popup" );
		
		instance.scale = 1f;
		instance.transform.localScale = new Vector2( instance.scale * defaultScale, instance.scale * defaultScale );

		// Releasing at once means this coin never runs mode 0, so Update's null-block branch does
		// not remove it.
		instance.Release();
		return instance;
	}
}
