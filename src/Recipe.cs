namespace Planetbase
{
	/// <summary>
	/// A meal and the ingredient subtypes it is made from; one meal is made per ingredient.
	/// </summary>
	public class Recipe
	{
		private ResourceSubtype mMeal;
		private ResourceSubtype[] mIngredients;

		public Recipe(ResourceSubtype meal, params ResourceSubtype[] ingredients)
		{
			mMeal = meal;
			mIngredients = ingredients;
		}

		public ResourceSubtype[] getIngredients()
		{
			return mIngredients;
		}

		public ResourceSubtype getMeal()
		{
			return mMeal;
		}
	}
}
