/// <summary>
/// Jump timing ratings: None is zero, then Perfect, Early and Late.
/// </summary>
public enum JumpFromSlopEvaluate
{
	None,
	Perfect,
	Early,
	Late,
	
	
}
