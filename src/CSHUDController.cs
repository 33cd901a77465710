/*
 * Base HUD class: the money, chatting, option and mail click hooks are empty virtual methods that
 * subclasses override, and destruction calls Release.
 */
using UnityEngine;
using LanvoTra;
using DBDEF;

public class CSHUDController : UIManager2 
{
	protected override void OnDestroy()
	{
		Release();
	}

	protected virtual void OnClickMoneyPlus(int a_MoneyType)
	{
	}

	protected virtual void OnClickChatting()
	{
	}

	protected virtual void OnClickOption()
	{
	}

	protected virtual void OnClickMail()
	{
	}



	
}
