using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The tutorial's tasks, done in order. Each one's text is shown in a GuiTutorialMessage when it
	/// comes up; the tasks are checked while no message is shown.
	/// </summary>
	public class Tutorial
	{
		private List<TutorialTask> mTasks = new List<TutorialTask>();
		private int mCurrentTask = -1;

		/// <summary>
		/// A medium oxygen generator, enough for the ten colonists, fed by a small solar panel and a small
		/// water extractor, and an airlock, all joined up and built; then a dorm with a bed.
		/// </summary>
		public Tutorial()
		{
			ModuleType dorm = TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeDorm>();
			mTasks.Add(new TutorialTaskPanCamera());
			mTasks.Add(new TutorialTaskRotateCamera());
			mTasks.Add(new TutorialTaskBuildModule(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeOxygenGenerator>(), 2, Vector3.zero));
			mTasks.Add(new TutorialTaskBuildModule(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeSolarPanel>(), 1, Vector3.zero));
			mTasks.Add(new TutorialTaskBuildModule(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeWaterExtractor>(), 1, Vector3.zero));
			mTasks.Add(new TutorialTaskBuildModule(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeAirlock>()));
			mTasks.Add(new TutorialTaskConnectStructures());
			mTasks.Add(new TutorialTaskWaitForConstruction());
			mTasks.Add(new TutorialTaskHideTops());
			mTasks.Add(new TutorialTaskBuildModule(dorm));
			mTasks.Add(new TutorialTaskBuildComponent(TypeList<ComponentType, ComponentTypeList>.find<Bed>(), dorm));
			mTasks.Add(new TutorialTaskWaitForConstruction());
			mTasks.Add(new TutorialTaskRecycleColonyShip());
		}

		/// <summary>
		/// The first task not done is the current one; when it changes, its text (or, once all are
		/// done, the closing text) is shown. The first text is shown before any task is checked, so
		/// the camera tasks start from where the player finds the camera.
		/// </summary>
		public void update(GameGui gameGui)
		{
			if (mCurrentTask < 0)
			{
				mCurrentTask = 0;
				gameGui.setWindow(new GuiTutorialMessage(mTasks[0].getString()));
			}
			if (gameGui.getWindow() is GuiTutorialMessage)
			{
				return;
			}
			bool allPreviousDone = true;
			int currentTask = mTasks.Count;
			for (int i = 0; i < mTasks.Count; ++i)
			{
				mTasks[i].update(allPreviousDone);
				if (!mTasks[i].isDone() && currentTask == mTasks.Count)
				{
					currentTask = i;
				}
				allPreviousDone = allPreviousDone && mTasks[i].isDone();
			}
			if (currentTask != mCurrentTask)
			{
				mCurrentTask = currentTask;
				gameGui.setWindow(new GuiTutorialMessage(currentTask < mTasks.Count ? mTasks[currentTask].getString() : StringList.get("tutorial_done")));
			}
		}
	}
}
