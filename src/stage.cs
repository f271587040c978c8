/// <summary>
/// Key of a stage's clear condition. The numbers are tellalix.prop's.
/// </summary>
public enum stage
{
	clear_condition_type = 422,
}
