/*
 * Shows the settings screen on the title menu. initSettings builds Setting objects from localized
 * names and the current values read from the screen, Unity quality settings and the Profile. It
 * groups them into video and audio lists, with language kept separate. onGui draws each row with
 * -/+ buttons, and any change goes to onSettingChanged, which applies it at once and stores it in
 * the Profile. Resolution is the exception: it is applied only when Back is pressed, just before
 * the profile is saved and the game returns to the title state. Changing the language reloads the
 * string tables and rebuilds every Setting so the labels update.
 */
#region Using

using System.Collections.Generic;
using UnityEngine;

#endregion

namespace Planetbase
{
	public class GameStateSettings : GameState
	{
		#region Members

		private Setting mLanguageSetting;
		private Setting mResolutionSetting;
		private Setting mQualitySetting;
		private Setting mAntiAliasingSetting;
		
		Setting mMusicVolumeSetting;
		Setting mSfxVolumeSetting;

		private List<Setting> mVideoSettings;
		private List<Setting> mAudioSettings;

		/// <summary>
		/// Horizontal slide offset written by TitleScene.updateOffset on every update. It is added
		/// to both the row anchor and the background x position, so the whole panel moves together.
		/// </summary>
		private float mRightOffset;

		private GuiRenderer mGuiRenderer;

		#endregion // Members

		public GameStateSettings()
		{
			mVideoSettings = new List<Setting>();
			mAudioSettings = new List<Setting>();
			mGuiRenderer = new GuiRenderer();

			// Must run after the two lists are created, because initSettings fills them.
			initSettings();
		}

		private void initSettings()
		{
			Profile profile = Singleton<Profile>.getInstance();

			mResolutionSetting = new Setting( StringList.get( "resolution" ) );
			mQualitySetting = new Setting( StringList.get( "quality" ) );
			mAntiAliasingSetting = new Setting( StringList.get( "anti_aliasing" ) );

			Resolution[] resolutions = Screen.resolutions;
			// Each available resolution becomes a "WxH" entry. setStringValue then selects the
			// first entry equal to the current screen size, and the index stays at 0 when nothing
			// matches.
			foreach( Resolution resolution in resolutions )
			{
				mResolutionSetting.addValue( resolution.width + "x" + resolution.height );
			}

			mResolutionSetting.setStringValue( Screen.width + "x" + Screen.height );

			mLanguageSetting = new Setting( StringList.get( "language" ) );
			{
				List<string> languages = StringList.getAllLanguageCodes();
				for( int i = 0; i < languages.Count; ++i )
				{
					mLanguageSetting.addValue( languages[i], StringList.get( "language_name" ) );
				}

				// Selects the entry whose stored code equals the language saved in the profile.
				mLanguageSetting.setStringValue( Singleton<Profile>.getInstance().getLanguage() );
			}

			// Entry i stands for Unity quality level i. onSettingChanged passes the index straight
			// to SetQualityLevel, so the order here must match the project's quality levels.
			mQualitySetting.addValue( StringList.get( "quality_0" ) );
			mQualitySetting.addValue( StringList.get( "quality_1" ) );
			mQualitySetting.addValue( StringList.get( "quality_2" ) );
			mQualitySetting.addValue( StringList.get( "quality_3" ) );
			mQualitySetting.setValue( QualitySettings.GetQualityLevel() );

			// Index 0 means off and index 1 means on; onSettingChanged treats 1 as enabled.
			mAntiAliasingSetting.addValue( StringList.get( "anti_aliasing_off" ) );
			mAntiAliasingSetting.addValue( StringList.get( "anti_aliasing_on" ) );
			mAntiAliasingSetting.setValue( profile.getAaSetting() );

			mMusicVolumeSetting = new Setting( StringList.get( "music_volume" ) );
			mSfxVolumeSetting = new Setting( StringList.get( "sfx_volume" ) );
			// Eleven entries, "0" through "10", so index equals level. onSettingChanged multiplies
			// by 0.1 to get a volume from 0.0 to 1.0.
			for( int i = 0; i <= 10; ++i ) {
				mSfxVolumeSetting.addValue( i.ToString() );
				mMusicVolumeSetting.addValue( i.ToString() );
			}

			mSfxVolumeSetting.setValue( profile.getSfxVolumeSetting() );
			mMusicVolumeSetting.setValue( profile.getMusicVolumeSetting() );

			// Clearing is needed because onLanguageChange calls initSettings again; without it the
			// rows would be listed twice.
			mVideoSettings.Clear();
			mVideoSettings.Add( mResolutionSetting );
			mVideoSettings.Add( mQualitySetting );
			mVideoSettings.Add( mAntiAliasingSetting );

			mAudioSettings.Clear();
			mAudioSettings.Add( mSfxVolumeSetting );
			mAudioSettings.Add( mMusicVolumeSetting );
		}

		#region Game State

		public override bool isTitleState()
		{
			return true;
		}

		public override void destroy()
		{
			base.destroy();
		}

		public override void onGui()
		{
			// While Space is held, nothing on this screen is drawn or clickable that frame.
			if( Input.GetKey( KeyCode.Space ) )
			{
				return;
			}

			Vector2 location = Singleton<TitleScene>.getInstance().getSettingsLocation();
			// Panel width as a fraction of screen height, 0.325. At 1080 pixels tall each row is
			// about 351 pixels wide, and location.x is its right edge.
			const float width = 0.25f * 1.3f;
			float itemHeight = GuiRenderer.getMenuButtonSize( FontSize.Huge ).y;
			float step = 1.2f * itemHeight;

			location.x += mRightOffset;
			float x = location.x - Screen.height * width;

			TitleTextures textures = ResourceList.getInstance().Title;
			{
                Texture2D textureBg = textures.BackgroundSettingsRight;
					// Scales the background so it keeps its native size at 1080 pixels tall and
					// keeps its aspect ratio. Example: an 800-pixel-tall texture becomes about 533
					// pixels at 720 pixels tall.
					float textureHeight = Screen.height * textureBg.height / 1080f;
					float textureWidth = textureHeight * textureBg.width / textureBg.height;

				GUI.DrawTexture( new Rect( Screen.width - textureWidth + mRightOffset, Screen.height - textureHeight,
                        textureWidth, textureHeight ), textureBg );
            }

			{
				GUIStyle style = mGuiRenderer.getLabelStyle( FontSize.Huge, FontStyle.Normal, TextAnchor.MiddleCenter, FontType.Title );
				string caption = StringList.get( "settings" );
				GUI.Label( new Rect( x, location.y, Screen.height * width, itemHeight ), caption, style );

				location.y += step;
			}

			{
				GUIStyle labelStyle;

				labelStyle = mGuiRenderer.getLabelStyle( FontSize.VeryLarge, FontStyle.Normal, TextAnchor.MiddleCenter, FontType.Title );
				// Half-step gaps separate the heading, video group, audio group, language row and
				// back button.
				location.y += step * 0.5f;

				foreach( Setting setting in mVideoSettings )
				{
					renderSetting( setting, location.x, location.y, itemHeight, Screen.height * width );
					location.y += step;
				}

				location.y += step * 0.5f;

				foreach( Setting setting in mAudioSettings )
				{
					renderSetting( setting, location.x, location.y, itemHeight, Screen.height * width );
					location.y += step;
				}

				location.y += step * 0.5f;

				renderSetting( mLanguageSetting, location.x, location.y, itemHeight, Screen.height * width );
				location.y += step;

				location.y += step * 0.5f;
			}

			// The back button is centred horizontally under the rows.
			if( mGuiRenderer.renderBackButton( new Vector2( location.x - Screen.height * width * 0.5f, location.y ) ) )
			{
				GUI.DrawTexture( new Rect( 0.0f, 0.0f, Screen.width, Screen.height ), Texture2D.whiteTexture );
				// Every other setting was already written to the Profile when it changed, so this
				// save persists them together with the resolution choice.
				updateResolution();
				Singleton<Profile>.getInstance().save();
				GameManager.getInstance().setGameStateTitle();
			}
		}

		private void updateResolution()
		{
			// NOTE: Do not call Screen.SetResolution for in-editor testing.
			if( Application.isEditor )
				return;

			// Example: "1920x1080" splits into "1920" and "1080", which are parsed to the two
			// ints.
			string[] s = mResolutionSetting.getStringValue().Split( 'x' );
			int width = int.Parse( s[0] );
			int height = int.Parse( s[1] );

			Debug.Log( "Setting resolution: " + width + "x" + height );

			// Resolution changes only when the choice differs from the current size, and it always
			// requests fullscreen.
			if( width != Screen.width || height != Screen.height )
			{
				// Clear the background before switching, because on some windows systems,
				//     Unity will show an artifact where the bottom right quadrant shows an
				//     upside-down version of the screen before making the switch.
				GL.Clear( true, true, Color.blue );

				Screen.SetResolution( width, height, true );
			}
		}

		/// <summary>
		/// Lays out one row right to left from x: the "+" square at x - height, the value label
		/// across x - width to x, the "-" square at x - width, and the right-aligned name to the
		/// left of that, separated by the icon margin. Example: with width 351 and height 60, "+"
		/// spans x-60 to x and "-" spans x-351 to x-291.
		/// </summary>
		private void renderSetting( Setting setting, float x, float y, float height, float width )
		{
			GUIStyle labelStyle = mGuiRenderer.getLabelStyle( FontSize.VeryLarge, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Title );
			labelStyle.alignment = TextAnchor.MiddleRight;
			GUIContent content = new GUIContent( setting.getName() );
			float labelWidth = labelStyle.CalcSize( content ).x;
			GUI.Label( new Rect( x - labelWidth - GuiStyles.getIconMargin() - width, y, labelWidth, height ), content, labelStyle );

			if( mGuiRenderer.renderBigButton( new Rect( x - width, y, height, height ), "-", FontSize.Huge ) )
			{
				// Setting.decreaseValue and increaseValue both return true, so every click reaches
				// onSettingChanged.
				if( setting.decreaseValue() )
				{
					onSettingChanged( setting );
				}
			}
			labelStyle.alignment = TextAnchor.MiddleCenter;
			GUI.Label( new Rect( x - width, y, width, height ), setting.getVisibleValue(), labelStyle );
			if( mGuiRenderer.renderBigButton( new Rect( x - height, y, height, height ), "+", FontSize.Huge ) )
			{
				if( setting.increaseValue() )
				{
					onSettingChanged( setting );
				}
			}
		}

		#region Callback

		private void onSettingChanged( Setting setting )
		{
			// Settings are matched by object reference, which is why onLanguageChange rebuilding
			// the objects also replaces these fields.
			if( setting == mQualitySetting )
			{
				int quality = setting.getValue();
				// The level is applied first so the camera and game quality refresh calls that
				// follow see the new level.
				QualitySettings.SetQualityLevel( quality );
				CameraManager.getInstance().onQualityChanged();
				CameraManager.getInstance().onTitleScene();
				GameManager.initQualitySettings();

				Singleton<Profile>.getInstance().setQualitySetting( quality );
			}
			else if( setting == mAntiAliasingSetting )
			{
				Singleton<Profile>.getInstance().setAaSetting( mAntiAliasingSetting.getValue() );
				// Index 1 is the "on" entry added in initSettings.
				CameraManager.getInstance().setAntiAliasingEnabled( mAntiAliasingSetting.getValue() == 1 );
			}
			else if( setting == mMusicVolumeSetting )
			{
				Singleton<Profile>.getInstance().setMusicVolumeSetting( mMusicVolumeSetting.getValue() );
				// Example: level 7 becomes a volume of 0.7.
				Singleton<AudioPlayer>.getInstance().setMusicVolume( mMusicVolumeSetting.getValue() * 0.1f );
			}
			else if( setting == mSfxVolumeSetting )
			{
				Singleton<Profile>.getInstance().setSfxVolumeSetting( mSfxVolumeSetting.getValue() );
				Singleton<AudioPlayer>.getInstance().setSfxVolume( mSfxVolumeSetting.getValue() * 0.1f );
			}
			else if( setting == mLanguageSetting )
			{
				// The new code is stored before the string tables are reloaded in
				// onLanguageChange.
				Singleton<Profile>.getInstance().setLanguage( mLanguageSetting.getStringValue() );
				onLanguageChange();
			}
		}

		private void onLanguageChange()
		{
			// The string table is cleared, then each cache built from it is refilled. initSettings
			// runs last so the Setting names use the new language.
			StringList.clear();
			Singleton<TypeListManager>.getInstance().initStrings();
			Message.initStrings();
			DescriptionItem.initStrings();

			initSettings();
		}

		#endregion // Callback

		/// <summary>
		/// An x of -1 is a sentinel meaning "centre horizontally". The label top sits at a tenth of
		/// the screen height, since hCenter - 0.4 × height = 0.1 × height.
		/// </summary>
		private void renderTitle( string text, float x = -1.0f )
		{
			float width = Screen.width * 0.2f;
			float height = Screen.height * 0.1f;
			float wCenter = Screen.width * 0.5f;
			float hCenter = Screen.height * 0.5f;

			GUIStyle s = new GUIStyle( mGuiRenderer.getLabelStyle( FontSize.Huge, FontStyle.Bold, TextAnchor.UpperCenter, FontType.Title ) );
			GUI.Label( new Rect( x != -1f ? x : wCenter - width * 0.5f, hCenter - Screen.height * 0.4f, width, height ), text, s );
		}

		#endregion // Game State

		public override void update(float timeStep)
		{
			base.update(timeStep);

			// Passed by ref so TitleScene can write the new slide position straight into the
			// field.
			Singleton<TitleScene>.getInstance().updateOffset( ref mRightOffset );
		}
	}
}
