namespace Planetbase
{
	/// <summary>
	/// Variant of a resource. None: the resource has no variant. Unknown: in a recipe, any
	/// resource will do. Basic to Burger are the meals, in the order of Meal's unpacked models.
	/// </summary>
	public enum ResourceSubtype
	{
		None,
		Unknown,
		Basic,
		Salad,
		Pasta,
		Burger
	}
}
