/// <summary>
/// The part a shot hit: raycastfire picks Head only when the ray strikes NormalHead, otherwise
/// Body.
/// </summary>
public enum DamagePart
{
	Body,
	Head
}
