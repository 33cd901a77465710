/*
 * Base class for battle actions that gives subclasses quick access to the static Instance of
 * BattleViewForDesign and CSEventController.
 */
using UnityEngine;

namespace BattleAction
{
    public class BattleActionBase
    {
        public BattleActionBase()
        {
        }

        /// <summary>
        /// Reads Instance on each call and keeps no copy of its own.
        /// </summary>
        protected BattleViewForDesign GetUtils()
        {
            return BattleViewForDesign.Instance;
        }
        protected CSEventController GEvent()
        {
            return CSEventController.Instance;
        }
    }
}
