using LanvoTra;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    public class GuildMember : InventoryBase
    {
        // Member data keys of the agit experience. The code shows no numbers: plain values.
        public enum KEY
        {
            GEXP_FACTORY = 1, GEXP_MINE, GEXP_CRAFT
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
