/*
 * Holds string constants that name material shader properties; each value must equal the property
 * name as the shader declares it.
 */
namespace Planetbase
{
	/// <summary>
	/// Names of the shader properties the scripts set on materials.
	/// </summary>
	public static class ShaderProperty
	{
		/// <summary>
		/// _Color and _MainTex are the names Unity's built-in shaders use for the main colour and
		/// texture.
		/// </summary>
		public const string MainColor = "_Color";
		public const string MainTex = "_MainTex";
		public const string Scale = "_Scale";
		public const string YOffset = "_YOffset";
		public const string PrimaryTint = "_PrimaryTint";
		public const string SecondaryTint = "_SecondaryTint";
		public const string Progress = "_Progress";
		public const string SkinTint = "_SkinTint";
		public const string HairTint = "_HairTint";
		public const string HatTint = "_HatTint";
		public const string EmissionColor = "_EmissionColor";
	}
}
