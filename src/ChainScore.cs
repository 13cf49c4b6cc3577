/*
 * A floating score popup that adds its score to the game score on its first unpaused frame and
 * destroys itself 40 frames later. Awake loads the shared message sprites once and builds a
 * FigureSet for the digits under Group/FigureGroup. Initialize must run before the first Update:
 * it tints the digits by type, chooses the message sprite and stores the score and position.
 */
using UnityEngine;

public class ChainScore : MonoBehaviour
{
	/// <summary>
	/// Base sorting order for the digits; the two message sprites draw at 141 and 142, above the
	/// digits.
	/// </summary>
	private const int sortingOrder = 140;

	private Color		color;

	private FigureSet	figureSet;

	private int			type;
	private int			score;

	private Homing		homing;
	private GameObject	effect;

	private int			timer;

	/// <summary>
	/// Static, so the first Awake loads the sprites and later instances reuse them.
	/// </summary>
	private static Sprite[] 	messageSprites;

	/// <summary>
	/// One RGBA row per type; type must be 0 to 6 or the lookup throws. Type 1 gives (0.25, 1, 1,
	/// 1).
	/// </summary>
	private float[,] colorDefine = new float[,]
	{
		{ 1f, 1f, 1f, 1f },
		{ 0.25f, 1f, 1f, 1f },
		{ 0.25f, 0.25f, 1f, 1f },
		{ 0.25f, 1f, 0.5f, 1f },
		{ 1f, 0.5f, 0.25f, 1f },
		{ 1f, 0.25f, 1f, 1f },
		{ 1f, 1f, 0.25f, 1f },
	};

	//---------------------------------------------------------------------------
	// Awake()
	//---------------------------------------------------------------------------
	private void Awake()
	{
		if( messageSprites == null )
		{
			messageSprites = Resources.LoadAll<Sprite>( "Texture/scoremsg" );
		}

		figureSet = Utility.MakeInstance<FigureSet>( "Prefab/FigureSet" );
		figureSet.transform.SetParent( transform.FindChild( "Group/FigureGroup" ) );
	}

	//---------------------------------------------------------------------------
	// Start()
	//---------------------------------------------------------------------------
	private void Start()
	{
	}

	//---------------------------------------------------------------------------
	// Update()
	//---------------------------------------------------------------------------
	private void Update()
	{
		// Checks the pause flags directly, so a pause holds back both the score credit and the
		// removal timer.
		if( CommonController.SystemPause == true || GameController.GamePause == true )
		{
			return;
		}

		// Initialize resets timer to 0, so the score is credited on the first unpaused Update
		// after it.
		if( timer == 0 )
		{
			GameController.AddScore( score );
		}

		// The score is credited when timer is 0 and the object is removed when it is 40, so the
		// popup lasts 41 unpaused Updates.
		if( timer == 40 )
		{
			Utility.FinishInstance( gameObject );
		}

		timer++;
	}

	//---------------------------------------------------------------------------
	// Initialize()
	//---------------------------------------------------------------------------
	public void Initialize( int type, int score, Vector2 position )
	{
		color = new Color( colorDefine[ type, 0 ], colorDefine[ type, 1 ], colorDefine[ type, 2 ], colorDefine[ type, 3 ] );
		figureSet.Initialize( score, score, 1, score, score, 0, "{0:#,0}", true, false,
			new Vector2( 0f, 0f ),
			new Vector2( 0.77f, 0.77f ),
			color,
			sortingOrder,
			0
		);

		SpriteRenderer messageSprite = transform.FindChild( "Group/ScoreMessage" ).GetComponent<SpriteRenderer>();
		messageSprite.sortingOrder = sortingOrder + 1;

		SpriteRenderer messageSpriteF = transform.FindChild( "Group/ScoreMessageF" ).GetComponent<SpriteRenderer>();
		messageSpriteF.sortingOrder = sortingOrder + 2;

		// Type 0 shows no message. Type n uses sprite n−1, so the highest type, 6, needs at least
		// six loaded sprites.
		if( type == 0 )
		{
			messageSpriteF.sprite = null;
			messageSprite.sprite = null;
		}
		else
		{
			messageSpriteF.sprite = messageSprites[ type - 1 ];
			messageSprite.sprite = messageSprites[ type - 1 ];
		}

		this.score = score;

		transform.position = position;

		timer = 0;
	}
}
