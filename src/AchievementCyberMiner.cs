/*
 * Achievement met only when at least six characters have the Driller specialization and at least
 * two mine modules are operational at the same time.
 */
namespace Planetbase
{
    using System;
    using UnityEngine;
    using Random = UnityEngine.Random;

    public class AchievementCyberMiner : Achievement
    {
        // Overrides
        public override bool check()
        {
            return (Character.getCountOfSpecialization(TypeList<Specialization, SpecializationList>.find<Driller>()) >= 6) && ((Module.getOperationalCountOfType(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeMine>()) >= 2));
        }
    }
}
