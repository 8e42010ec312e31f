using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The menus in the top left corner. The main menu leads to the build menu, where a module
	/// type is picked; then a size is picked and a click on the ground places the module. While a
	/// construction, a component or the colony ship is selected, its own menu shows the components
	/// that can be placed in it (a click inside places one) and recycling.
	/// </summary>
	public class GuiMenuSystem
	{
		private const int TerrainLayerMask = 256;

		// Room left free around a module, and how far apart two modules may be and still link.
		private const float Clearance = 1.0f;
		private const float LinkDistance = 12.0f;

		private GuiMenu mMenuMain = new GuiMenu(string.Empty);
		private GuiMenu mMenuBuild;
		private GuiMenu mMenuPlacement;
		private GuiMenu mMenuEdit;
		private GuiMenu mCurrentMenu;
		private GuiDefinitions.Callback mOnWindow;

		private ModuleType mModuleType;
		private int mSize;
		private ComponentType mComponentType;
		private Selectable mSelected;
		private bool mSelectedBuilt;

		/// <summary>
		/// onWindow opens the window it is given.
		/// </summary>
		public GuiMenuSystem(GuiDefinitions.Callback onWindow)
		{
			mOnWindow = onWindow;
			mMenuMain.addItem(new GuiMenuItem(ResourceList.StaticIcons.Build, StringList.get("build"), KeyCode.F2, onBuildMenu, null, GuiMenuItem.FlagMenuSwitch));
			mMenuMain.addItem(new GuiMenuItem(ResourceList.StaticIcons.Grids, StringList.get("grids"), KeyCode.F3, onGrids));
			mMenuMain.addItem(new GuiMenuItem(ResourceList.StaticIcons.Tech, StringList.get("techs"), parameter => mOnWindow(new GuiTechsWindow())));

			mMenuBuild = new GuiMenu(StringList.get("build"));
			foreach (ModuleType moduleType in TypeList<ModuleType, ModuleTypeList>.get())
			{
				mMenuBuild.addItem(new GuiMenuItem(moduleType.getIcon(), moduleType.getName(), onModuleType, moduleType, 0));
			}
			mMenuBuild.addBackItem(onMainMenu);
			mCurrentMenu = mMenuMain;
		}

		public bool isPlacing()
		{
			return mModuleType != null || mComponentType != null;
		}

		/// <summary>
		/// The menu of a selection follows it, and is rebuilt once it is built.
		/// </summary>
		public void update(Selectable selected)
		{
			Buildable buildable = selected as Buildable;
			bool built = buildable != null && buildable.isBuilt();
			if (selected == mSelected && built == mSelectedBuilt)
			{
				return;
			}
			mSelected = selected;
			mSelectedBuilt = built;
			mComponentType = null;
			if (selected is Buildable || selected is ColonyShip)
			{
				mModuleType = null;
				mCurrentMenu = createEditMenu(selected);
			}
			else if (mModuleType == null && mCurrentMenu != mMenuBuild)
			{
				mCurrentMenu = mMenuMain;
			}
		}

		private GuiMenu createEditMenu(Selectable selected)
		{
			mMenuEdit = new GuiMenu(selected.getName());
			Module module = selected as Module;
			if (module != null && module.isBuilt())
			{
				foreach (ComponentType componentType in module.getModuleType().getComponentTypes())
				{
					mMenuEdit.addItem(new GuiMenuItem(componentType.getIcon(), componentType.getName(), onComponentType, componentType, 0));
				}
			}
			mMenuEdit.addItem(new GuiMenuItem(ResourceList.StaticIcons.Recycle, StringList.get("recycle"), onRecycle, selected, 0));
			mMenuEdit.addBackItem(onDeselect);
			return mMenuEdit;
		}

		/// <summary>
		/// The menu, moved down below the ticker.
		/// </summary>
		public Rect getRect()
		{
			Rect rect = mCurrentMenu.getRect();
			rect.y += GuiStyles.getIconSizeSmall() + GuiStyles.getIconMargin();
			return rect;
		}

		/// <summary>
		/// The menu's name on top, then its items row by row. A locked item shows the lock and the
		/// module type it needs.
		/// </summary>
		public void render(GuiRenderer guiRenderer)
		{
			Rect rect = getRect();
			float margin = GuiStyles.getIconMargin() * 0.5f;
			float size = GuiStyles.getIconSize();
			guiRenderer.renderBigBox(rect, false, false);
			GUI.Label(new Rect(rect.x + margin, rect.y, rect.width, margin * 3.0f), mCurrentMenu.getName(), guiRenderer.getLabelStyle(FontSize.Normal, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Normal));

			int columns = mCurrentMenu.getColumns();
			for (int i = 0; i < mCurrentMenu.getItemCount(); ++i)
			{
				GuiMenuItem item = mCurrentMenu.getItem(i);
				Rect itemRect = new Rect(rect.x + margin * 2.0f + (i % columns) * (size + margin), rect.y + margin * 3.0f + (i / columns) * (size + margin), size, size);
				bool locked = !item.areRequirementsMet();
				string tooltip = locked ? item.getTooltip() + " (" + StringList.get("module_required", item.getRequiredModuleType().getName()) + ")" : item.getTooltip();
				GUI.enabled = item.isEnabled() && !locked;
				if (guiRenderer.renderButton(itemRect, new GUIContent(null, item.getIcon(), tooltip), item.hasFlag(GuiMenuItem.FlagSilent) ? null : SoundList.getInstance().ButtonClickInfo))
				{
					item.invokeCallback();
				}
				GUI.enabled = true;
				if (locked)
				{
					GUI.DrawTexture(itemRect, ResourceList.StaticIcons.Lock);
				}
				if (item.isHighlighted())
				{
					GUI.DrawTexture(itemRect, ResourceList.getInstance().Ui.ButtonHighlight);
				}
			}
		}

		/// <summary>
		/// Places what is being placed where the ray meets the ground; nothing happens where it
		/// does not fit.
		/// </summary>
		public void place(Ray ray)
		{
			RaycastHit hit;
			if (!Physics.Raycast(ray, out hit, float.PositiveInfinity, TerrainLayerMask))
			{
				return;
			}
			if (mModuleType != null)
			{
				placeModule(hit.point);
			}
			else
			{
				placeComponent((Module)mSelected, hit.point);
			}
		}

		/// <summary>
		/// The module is linked to the nearest module in reach, whose grid it joins once both are
		/// built. It goes wholly inside the game area, up to the module limit.
		/// </summary>
		private void placeModule(Vector3 position)
		{
			float radius = mModuleType.getRadius(mSize);
			Vector3 offset = position - Singleton<TerrainGenerator>.getInstance().getCenter();
			if (Mathf.Max(Mathf.Abs(offset.x), Mathf.Abs(offset.z)) + radius > GameplayConstants.GameAreaSize * 0.5f)
			{
				return;
			}
			ColonyShip colonyShip = Ship.getFirstOfType<ColonyShip>();
			if (colonyShip != null && getDistance(colonyShip.getPosition(), position) < colonyShip.getRadius() + radius + Clearance)
			{
				return;
			}
			Module link = null;
			float linkGap = LinkDistance;
			int moduleCount = 0;
			foreach (Construction construction in Construction.getConstructions())
			{
				float gap = getDistance(construction.getPosition(), position) - construction.getRadius() - radius;
				if (gap < Clearance)
				{
					return;
				}
				if (construction is Module && gap <= linkGap)
				{
					link = (Module)construction;
					linkGap = gap;
				}
				if (construction is Module)
				{
					moduleCount++;
				}
			}
			if (moduleCount >= GameplayConstants.ModuleLimit)
			{
				return;
			}

			Module module = new Module(mModuleType, mSize, position);
			module.onPlaced();
			if (link != null)
			{
				Construction.link(module, link);
			}
			mModuleType = null;
			mCurrentMenu = mMenuMain;
		}

		/// <summary>
		/// A component goes wholly inside the module, clear of the others, facing the centre.
		/// </summary>
		private void placeComponent(Module module, Vector3 point)
		{
			Vector3 center = module.getPosition();
			Vector3 position = new Vector3(point.x, center.y, point.z);
			float radius = mComponentType.getRadius();
			if (getDistance(center, position) + radius > module.getRadius())
			{
				return;
			}
			for (int i = 0; i < module.getComponentCount(); ++i)
			{
				ConstructionComponent other = module.getComponent(i);
				if (getDistance(other.getPosition(), position) < other.getRadius() + radius)
				{
					return;
				}
			}

			ConstructionComponent component = ConstructionComponent.create(module, mComponentType);
			component.setPosition(position);
			if (getDistance(center, position) > 0.0f)
			{
				component.setRotation(Quaternion.LookRotation(MathUtil.flatDirection(center - position)));
			}
			component.onPlaced();
			mComponentType = null;
			mCurrentMenu = mMenuEdit;
		}

		private static float getDistance(Vector3 a, Vector3 b)
		{
			a.y = b.y;
			return (a - b).magnitude;
		}

		private void onMainMenu(object parameter)
		{
			mModuleType = null;
			mCurrentMenu = mMenuMain;
		}

		private void onBuildMenu(object parameter)
		{
			mModuleType = null;
			mComponentType = null;
			mCurrentMenu = mMenuBuild;
		}

		private void onGrids(object parameter)
		{
			mOnWindow(new GuiGridWindow());
		}

		/// <summary>
		/// Each size the type comes in is an item; the one chosen is highlighted.
		/// </summary>
		private void onModuleType(object parameter)
		{
			mModuleType = (ModuleType)parameter;
			mMenuPlacement = new GuiMenu(mModuleType.getName());
			for (int size = mModuleType.getMinSize(); size <= mModuleType.getMaxSize(); ++size)
			{
				mMenuPlacement.addItem(new GuiMenuItem(mModuleType.getIcon(), StringList.get("size_" + size), onSize, size, 0));
			}
			mMenuPlacement.addBackItem(onBuildMenu);
			onSize(mModuleType.getMinSize());
			mCurrentMenu = mMenuPlacement;
		}

		private void onSize(object parameter)
		{
			mSize = (int)parameter;
			foreach (GuiMenuItem item in mMenuPlacement.getItems())
			{
				item.setHighlighted(item.getParameter() is int && (int)item.getParameter() == mSize);
			}
		}

		private void onComponentType(object parameter)
		{
			mComponentType = (ComponentType)parameter;
			mMenuPlacement = new GuiMenu(mComponentType.getName());
			mMenuPlacement.addBackItem(onCancelComponent);
			mCurrentMenu = mMenuPlacement;
		}

		private void onCancelComponent(object parameter)
		{
			mComponentType = null;
			mCurrentMenu = mMenuEdit;
		}

		/// <summary>
		/// Its materials are left on the ground, and it is gone.
		/// </summary>
		private void onRecycle(object parameter)
		{
			ColonyShip colonyShip = parameter as ColonyShip;
			if (colonyShip != null)
			{
				colonyShip.recycle();
			}
			else
			{
				Buildable buildable = (Buildable)parameter;
				buildable.recycle();
				buildable.destroy();
			}
			onDeselect(null);
		}

		private void onDeselect(object parameter)
		{
			Selection.setSelected(null);
			update(null);
			mCurrentMenu = mMenuMain;
		}
	}
}
