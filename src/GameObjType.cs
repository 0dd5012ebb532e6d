/// <summary>
/// Kind of pooled object: GameObjPool keys its pools by the value each GameObjConfig is given in
/// the scene. No kind is named in code.
/// </summary>
public enum GameObjType
{
}
