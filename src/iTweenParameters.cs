/// <summary>
/// The iTween hash keys the views use, each the key's own text.
/// </summary>
public static class iTweenParameters
{
	public const string time = "time";
	public const string delay = "delay";
	public const string easetype = "easetype";
	public const string islocal = "islocal";
	public const string position = "position";
	public const string scale = "scale";
	public const string onupdate = "onupdate";
}
