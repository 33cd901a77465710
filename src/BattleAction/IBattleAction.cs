using LanvoTra;

namespace BattleAction
{
	/// <summary>
	/// The presentation steps of a skill, picked per skill by BattleViewForDesign.GetBattleAction.
	/// </summary>
	public interface IBattleAction
	{
		void OnViewAttacked(SkillUSE_TMSG lmsg, out float time);
		void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time);
		void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time);
		void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time);
	}
}
