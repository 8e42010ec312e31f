using UnityEngine;

namespace Planetbase
{
	// A warning icon floating over a buildable, coloured by its severity.
	public class Sign
	{
		public enum Severity
		{
			Low,
			High,
			Critical,
			Danger,
			Good
		}

		// Indexed by Severity.
		public static readonly Color[] SeverityColors = new Color[] {
			new Color( 1.0f, 0.9f, 0.2f ),	// Low: yellow
			new Color( 1.0f, 0.5f, 0.1f ),	// High: orange
			new Color( 1.0f, 0.15f, 0.1f ),	// Critical: red
			new Color( 0.8f, 0.0f, 0.3f ),	// Danger: crimson
			new Color( 0.3f, 0.9f, 0.3f )	// Good: green
		};

		private Severity mSeverity;
		private GameObject mSprite;

		public Sign( Buildable buildable, Texture2D icon, Severity severity )
		{
			mSeverity = severity;
			mSprite = SpriteManager.add( icon, buildable.getSignSize(), buildable.getSignYOffset(), SeverityColors[(int)severity], buildable.getGameObject() );
		}

		public Severity getSeverity()
		{
			return mSeverity;
		}

		public void destroy()
		{
			SpriteManager.remove( mSprite );
		}
	}
}
