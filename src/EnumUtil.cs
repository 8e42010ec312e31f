using System;

namespace Planetbase
{
	public static class EnumUtil
	{
		/// <summary>
		/// Number of values declared by an enum type.
		/// </summary>
		public static int getLength(Type enumType)
		{
			return Enum.GetValues(enumType).Length;
		}
	}
}
