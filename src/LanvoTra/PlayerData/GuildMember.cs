using LanvoTra;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    public class GuildMember : InventoryBase
    {
        // Member data keys of the agit experience: the mine's 24166 and the forge's 24168 (GetSlotState), the
        // factory's a free number of the member range.
        public enum KEY
        {
            GEXP_FACTORY = 24158, GEXP_MINE = 24166, GEXP_CRAFT = 24168
        }
        private string _memberIntro = null;

        public GuildMember()
            : base()
        {
            ;
        }

        /// <summary>
        /// Runs the base update first, then refreshes the guild-war HUD only when field 24160
        /// changes; any other field leaves the HUD as it is.
        /// </summary>
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);

            if (24160L == var)
            {
                // Update GuildWar UI
                MelbeTra.GUIManager.Instance.UpdateGwarHUDUI();
            }
        }

        public string MemberIntro
        {
            get { return _memberIntro; }
            set { _memberIntro = value; }
        }
    }
}
