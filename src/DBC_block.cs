/// <summary>
/// Record of the server data, filled by ServerAPIController from a reply.
/// </summary>
public class DBC_block {
	public DBC_charaBlockInfo CharaBlockInfo;
	public DBC_titanBlockInfo TitanBlockInfo;
}
