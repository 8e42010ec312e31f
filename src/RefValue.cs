/*
 * Mutable holders for a single value. Several owners that share one RefBool or RefInt see each
 * other's set calls.
 */
#region Using


#endregion

namespace Planetbase
{

	public class RefBool : RefValue<bool>
	{
		public RefBool( bool value = default(bool) ) : base( value ) 
		{
		}
	}

	public class RefInt : RefValue<int>
	{
		public RefInt( int value = default(int) ) : base( value ) 
		{
		}
	}

	public class RefValue<T>
	{

		private T mValue;

		public RefValue( T value ) 
		{
			this.mValue = value;
		}

		public void set( T value )
		{ 
			this.mValue = value;
		}

		public T get()
		{
			return this.mValue;
		}
	}
} // namespace Planetbase
