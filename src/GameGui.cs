/*
 * Manages the one GUI window shown at a time and a bitmask of which mini panels are visible.
 * setWindow is the single path for changing the window: it destroys the old window, gives the new
 * one the shared cancel callback if it has none, and calls init. render and update just forward to
 * the current window. The toggle methods close the window when it already has the requested type,
 * and otherwise open it. While a GuiTutorialMessage is current, requests for a different non-null
 * window are ignored.
 */
#region Using


using UnityEngine;

#endregion

namespace Planetbase
{
	public class GameGui
	{
		#region Constants

		/// <summary>
		/// Bit flags combined in mVisibleMiniPanels: General is 1 and Resources is 2, so both
		/// together would be 3.
		/// </summary>
		public const int FlagMiniPanelGeneral = 1 << 0;
		public const int FlagMiniPanelResources = 1 << 1;

		#endregion // Constants

		#region Members

		private GuiDefinitions.Callback mOnCancelCallback;
		private GuiWindow mWindow = null;

		/// <summary>
		/// Starts with only the general mini panel visible.
		/// </summary>
		private int mVisibleMiniPanels = FlagMiniPanelGeneral;

		#endregion // Members

		public GameGui( GuiDefinitions.Callback onCancelCallback )
		{
			mOnCancelCallback = onCancelCallback;
		}

		#region Rendering

		// Rendering.
		public void render( GuiRenderer guiRenderer, GuiDefinitions.Callback onHelpCallback )
		{
			if( mWindow != null )
			{
				guiRenderer.renderWindow( mWindow, onHelpCallback );
			}
		}

		// Update.
		public void update( int frameIndex )
		{
			// The window is updated only when frameIndex is 0, so the caller's frame counter
			// decides how often this runs.
			if( mWindow != null && frameIndex == 0 )
			{
				mWindow.update();
			}
		}

		// Set/get/clear.
		public void setWindow( GuiWindow window )
		{
			// Exclude the tutorial message panel.
			if( window != null && mWindow is GuiTutorialMessage )
			{
				// A non-null request stops here and the tutorial message stays; setWindow(null)
				// falls through and closes it.
				return;
			}

			// The old window is destroyed before the new one is initialised, so two windows are
			// never live at once.
			if( mWindow != null )
			{
				mWindow.destroy();
				mWindow = null;
			}

			if( window != null )
			{
				mWindow = window;
				// A window that brings its own cancel callback keeps it.
				if( window.getOnCancelCallback() == null )
				{
					window.setOnCancelCallback( mOnCancelCallback );
				}
				window.init();
			}
		}

		public GuiWindow getWindow()
		{
			return mWindow;
		}

		public bool isWindowVisible()
		{
			return mWindow != null;
		}

		public void toggleWindow<T>( object parameter = null ) where T : GuiWindow, new()
		{
			if( mWindow is T )
			{
				setWindow( null );
			}
			else
			{
				setWindow( new T() );
			}
		}

		public void toggleWindow( GuiWindow window )
		{
			// Compares exact runtime types, so a subclass does not count as the same window,
			// unlike the `is T` test in the generic overload.
			if( mWindow != null && window.GetType() == mWindow.GetType() )
			{
				setWindow( null );
			}
			else
			{
				setWindow( window );
			}
		}
		#endregion // Rendering
		#region Input
		public bool isMiniPanelVisible( int flag )
		{
			// Example: with mask 1 (General), flag 2 gives 1 & 2 = 0, so the result is false.
			return ( mVisibleMiniPanels & flag ) != 0;
		}

		public void cyclePanels()
		{
			// Mask General only becomes Resources only; any other mask becomes General only, so
			// repeated calls alternate between the two.
			if( isMiniPanelVisible( FlagMiniPanelGeneral ) && !isMiniPanelVisible( FlagMiniPanelResources ) )
			{
				mVisibleMiniPanels = FlagMiniPanelResources;
			}
			else
			{
				mVisibleMiniPanels = FlagMiniPanelGeneral;
			}
		}
		#endregion // Input
	}
}
