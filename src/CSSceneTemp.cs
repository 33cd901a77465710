/*
 * Runs the shared camera setup and marks the player as in the temp scene. If a "Loading_Image"
 * object with a CS3DImage exists and the Loading_Temp texture loads, it reinitialises that image
 * at 1152 by 720 using the current scale factors.
 */
using MelbeTra;
using UnityEngine;
using LanvoTra;
public class CSSceneTemp : CSSceneBase
{
    #region UNITY Method
    protected override void Start()
    {
        Init();
    }

    protected override void Update()
    {

    }

    protected override void OnGUI()
    {
        Draw();
    }

    protected override void OnDestroy()
    {
        Release();
    }
    #endregion UNITY Method

    #region Methods
    protected override void Init()
    {
        base.Init();
		
		CSPlayer.Instance.IsTitleScene = SceneName.SCN_Temp;

        string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/Loading_Temp");
		
		GameObject imobj = GameObject.Find("Loading_Image");
		
		if(imobj)
		{
			CS3DImage cs3d = imobj.GetComponent<CS3DImage>();
			
			if(cs3d)
			{

                // IsFromResource is set only around this load and is set back to false afterwards,
                // whether or not the texture loaded.
                ImgFactory.IsFromResource = true;

				Texture2D texture = ImgFactory.LoadImage(path);
				
				if(texture)
				{
					//it has fixed position in image, so we do not touch position

					cs3d.Init(path, new Vector3(0, 0, 0), 1152, 720, MainScreenController.CurScaleFactorX, MainScreenController.CurScaleFactorY, 1);
				}
                ImgFactory.IsFromResource = false;
			}
		}
    }
	
	protected override void Draw()
	{
		base.Draw();
	}
	
	protected override void Release()
	{
		base.Release();
	}
    #endregion Methods
}
