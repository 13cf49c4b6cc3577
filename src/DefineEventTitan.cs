/// <summary>
/// The event titans: the sprite (in Static_Sheet_005) that every big titan block shows, by
/// GameController.RoundInvasionTitanIndex.
/// </summary>
public static class DefineEventTitan
{
	public static string[] BlockTexture = new string[]
	{
		"Img_TitanBlock_Berthold",
		"Img_TitanBlock_Liner",
		"Img_TitanBlock_Ani",
	};
}
