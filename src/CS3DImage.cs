/*
 * Draws a texture on a four-vertex quad mesh, for cases where NGUI images are not used. Each init
 * path gets or adds a MeshFilter and MeshRenderer, creates the mesh once, sets a world width and
 * height, then builds the vertices, UVs, triangles and white vertex colors. Init_Awake sizes the
 * quad from the main camera. Init(path, ...) loads an image and sizes it with Resize and the given
 * scales. Init() sizes it to the full screen and leaves the object hidden. The fade methods are
 * called repeatedly; each call moves the material color toward a stored target, and once a
 * threshold is crossed, the color is reset and the object is shown or hidden.
 */
using UnityEngine;

// NGUI이미지에서는 폰트 출력의 문제가 있다.
public class CS3DImage : MonoBehaviour
{
    [SerializeField]
    private bool _InitLoad ; 

    // 3d
    protected MeshFilter    meshFilter;
    protected MeshRenderer  meshRenderer;
    protected Mesh          mesh;
    public Texture2D        m_texture; 
    protected Vector3[]     vertices = new Vector3[4];
    protected Vector2[]     uvs      = new Vector2[4];
    /// <summary>
    /// Two triangles that share the diagonal between vertices 1 and 3 and together cover the quad.
    /// </summary>
    protected int[]         faces    = new int[6] { 0, 1, 3, 3, 1, 2 };
    
    // 화면의 너비와 높이
    private float worldTxWidth;
    private float worldTyHeight;
    private float textureWidth;
    private float textureHeight;
    
    // 가로 rate
    private float xcurScaleFactor;
    
    // 세로 rate
    private float ycurScaleFactor;
    
    /// <summary>
    /// The target color that SetFadeInColor and SetFadeOutColor move toward.
    /// </summary>
    private Color _fadeInColor;

    void Awake()
    {
	    if(_InitLoad)
         Init_Awake();
    }

    public void Init_Awake()
    {
	    // Without a texture, no components or mesh are created.
	    if(m_texture == null)
		    return;
	    
	    meshFilter = (MeshFilter)gameObject.GetComponent(typeof( MeshFilter));
	    if( meshFilter == null ){
		    meshFilter = gameObject.AddComponent<MeshFilter>();
	    }

	    meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
	    if( meshRenderer == null ){
		    meshRenderer = gameObject.AddComponent<MeshRenderer>();
	    }

	    // The mesh is created once and reused; Clear empties it before each rebuild.
	    if( mesh == null ){
		    meshFilter.sharedMesh = new Mesh();
		    mesh = meshFilter.sharedMesh;
	    }
                
	    mesh.Clear();
	    
	    // orthographicSize is half the view height in world units. For example, size 5 with aspect
	    // 1.5 gives a 10 by 15 world area.
	    float m_screen_height = Camera.main.orthographicSize * 2.0f;
	    worldTxWidth          = Camera.main.aspect * m_screen_height;
	    worldTyHeight         = m_screen_height;
	    
	    // Reading .material gives this renderer its own copy of the material, which OnDestroy
	    // later destroys.
	    meshRenderer.material.mainTexture = m_texture;
	    Calcvertices(worldTxWidth / 2f, worldTyHeight / 2f);
	    CalcUV();
	    // Triangles are assigned after the vertices because their indices must refer to vertices
	    // the cleared mesh already holds.
	    mesh.triangles = faces;

	    InitColor(Color.white);

    }
    
    /// <summary>
    /// Positions and sizes the quad for one image. pos is multiplied by ForceScale in every case,
    /// but the scale is only applied when the current screen differs from the default resolution.
    /// </summary>
    public void Init(string imagepath, Vector3 pos, int width, int height, float xScale, float yScale, float ForceScale)
    {
        gameObject.SetActive(true);
        
        xcurScaleFactor = xScale;
        ycurScaleFactor = yScale;
        
	    meshFilter = (MeshFilter)gameObject.GetComponent(typeof( MeshFilter));
        if( meshFilter == null ){
		    meshFilter = gameObject.AddComponent<MeshFilter>();
	    }

	    meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
	    if( meshRenderer == null ){
		    meshRenderer = gameObject.AddComponent<MeshRenderer>();
	    }

	    if( mesh == null ){
		    meshFilter.sharedMesh = new Mesh();
		    mesh = meshFilter.sharedMesh;
	    }
                
	    
	    // Sprite 클래스 기반 코드.
	    if( meshRenderer.sharedMaterial != null ) {
		    if( meshRenderer.sharedMaterial.GetTexture("_MainTex") != null ) {
			    m_texture = (Texture2D)meshRenderer.sharedMaterial.GetTexture("_MainTex");
		    }
	    }
	    else {
		    Debug.LogWarning("Sprite on GameObject \"" + name + "\" has not been assigned a material.");
	    }

	    mesh.Clear();
	    
	    m_texture = ImgFactory.LoadImage(imagepath);
	    textureWidth = width;
        textureHeight = height;
	    
	    // Must run before Calcvertices, which reads the world size that Resize sets.
	    Resize(textureWidth, textureHeight, xcurScaleFactor, ycurScaleFactor);
	    
	    meshRenderer.material.mainTexture = m_texture;
	    
	    // #미식적용[131]컷씬 및 NOTICE 이미지 사이즈가 다름 적용방안
	    // 디폴트 해상도와 현재 해상도가 다르면 강제로 스케일을 맞춤.
	    pos.x = pos.x * ForceScale;
	    pos.y = pos.y * ForceScale;
	    transform.position = pos;
	    
	    if( MainScreenController.DefaultXResolution != MainScreenController.CurScreen_Width 
            || MainScreenController.DefaultYResolution != MainScreenController.CurScreen_Height ) {
	        transform.localScale = new Vector3(ForceScale,ForceScale, 1f);   
	    }

	    Calcvertices((worldTxWidth / 2f), (worldTyHeight / 2f));
	    CalcUV();
	    mesh.triangles = faces;

        InitColor(Color.white);
        // InitColor sets the per-vertex colors, while SetColor tints the material.
        SetColor(Color.white);
    }
    
    // 풀 스크린.
    public void Init()
    {
	    
	    // The full-screen path needs a texture already set, for example by Set_TexTure.
	    if(m_texture == null)
		    return;
	    
	    meshFilter = (MeshFilter)gameObject.GetComponent(typeof( MeshFilter));
	    if( meshFilter == null ){
		    meshFilter = gameObject.AddComponent<MeshFilter>();
	    }

	    meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
	    if( meshRenderer == null ){
		    meshRenderer = gameObject.AddComponent<MeshRenderer>();
	    }

	    if( mesh == null ){
		    meshFilter.sharedMesh = new Mesh();
		    mesh = meshFilter.sharedMesh;
	    }

	    // Sprite 클래스 기반 코드.
	    if( meshRenderer.sharedMaterial != null ) {
		    if( meshRenderer.sharedMaterial.GetTexture("_MainTex") != null ) {
			    m_texture = (Texture2D)meshRenderer.sharedMaterial.GetTexture("_MainTex");
		    }
	    }
	    else {
		    Debug.LogWarning("Sprite on GameObject \"" + name + "\" has not been assigned a material.");
	    }

	    mesh.Clear();
	    
	    // With scale 1, Resize gives a height of 200 world units and a width of 200 times the
	    // screen aspect. For example, 1920x1080 gives about 355.6 by 200.
	    textureWidth = UnityEngine.Screen.width; 
	    textureHeight = UnityEngine.Screen.height; 
	    xcurScaleFactor = 1;
	    ycurScaleFactor = 1;
	    Resize(textureWidth, textureHeight, xcurScaleFactor, ycurScaleFactor);
	    
	    meshRenderer.material.mainTexture = m_texture;

	    Calcvertices((worldTxWidth / 2f), (worldTyHeight / 2f));
	    CalcUV();
	    mesh.triangles = faces;

        InitColor(Color.white);
        // Leaves the quad hidden with the disabled color, ready for a white fade.
        Set_FadeInTexture(false, CSColors.DisableColor, CSColors.FadeInColorwhite);
    }
    
    public void SetActive_FadeTexture(bool flag){
        gameObject.SetActive(flag);
    }

    /// <summary>
    /// Converts pixel sizes to world units where the full screen height equals 200. For example,
    /// with Screen.height 1080, a 540-pixel height at scale 1 becomes 100.
    /// </summary>
    public void Resize(float width, float height, float xscale, float yscale)
    {
	    float perScreen = 200f / UnityEngine.Screen.height;
	    
	    worldTxWidth = ((width * perScreen) * xscale); // 프로젝트픽셀이 200이기 때문에 보정값
	    worldTyHeight = ((height * perScreen) * yscale); // 프로젝트픽셀이 200이기 때문에 보정값
    }
    
    //AssetBundle 기반 코드
    public void Set_TexTure( string path,
    		                 bool   isStartView )
    {
    	// The resource flag is raised only for this load and is always lowered afterwards.
    	if ( isStartView == true ) {
    		ImgFactory.IsFromResource = true;
    	}
    	
        m_texture = ImgFactory.LoadImage(path);
        
        // If no renderer exists yet, the texture is only stored for a later init.
        if ( meshRenderer != null
             && meshRenderer.material != null )
        {
        	meshRenderer.material.mainTexture = m_texture;
        }
        
        ImgFactory.IsFromResource = false;
    }

    private void InitColor(Color color)
    {
	    // One color for each of the four vertices.
	    Color[] color2 = new Color[4]{ color, color, color, color};
	    mesh.colors = color2;
    }
    
    public void SetColor(Color color)
    {
        if( meshRenderer != null && meshRenderer.material != null) meshRenderer.material.color = color;
    
    }

    public void Set_FadeInTexture(bool flag, Color color_Disable,Color color_FadeIn)
    {
        this._fadeInColor = color_FadeIn;
        this.SetColor(color_Disable);
        this.SetActive_FadeTexture(flag);
    }

    /// <summary>
    /// Each call closes 2.4% of the gap to the target color, so a gap of 1 becomes 0.976 and then
    /// about 0.953. It returns true while alpha stays above 0.03. After that, it hides the object,
    /// resets it to the disabled color, and returns false. It also returns false when there is no
    /// material.
    /// </summary>
    public bool SetFadeInColor()
    {
        if (meshRenderer != null && meshRenderer.material != null)
        {
            meshRenderer.material.color = Color.Lerp(meshRenderer.material.color, _fadeInColor, 0.024f);
            
            if (meshRenderer.material.color.a > 0.03f)
            {
                return true;
            }
            else 
            {
                this.Set_FadeInTexture(false, CSColors.DisableColor, CSColors.FadeInColorwhite);    
            }
            
            
        }
        return false;
    }

    /// <summary>
    /// Uses the same 2.4% step. It returns true while alpha is at most 0.79. Once alpha rises above
    /// that, it resets to the disabled color, keeps the object shown, and sets black as the next
    /// target.
    /// </summary>
    public bool SetFadeOutColor()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("dead SetFadeOutColor");
        }
        if (meshRenderer != null && meshRenderer.material != null)
        {
            meshRenderer.material.color = Color.Lerp(meshRenderer.material.color, _fadeInColor, 0.024f);
            
            if (meshRenderer.material.color.a <= 0.79f)
            {
                return true;
            }
            else
            {
                this.Set_FadeInTexture(true, CSColors.DisableColor, CSColors.FadeInColorblack);
            }
            
        }
        return false;
    }

    /// <summary>
    /// Takes half-extents, so the quad spans 2*width by 2*height around the object's origin.
    /// </summary>
    private void Calcvertices(float width ,float height )
	    {
		    vertices[0] = new Vector3(-width, -height, 0f);
		    vertices[1] = new Vector3(-width, height, 0f);
		    vertices[2] = new Vector3(width, height, 0f);
		    vertices[3] = new Vector3(width, -height, 0f);

		    mesh.vertices = vertices;
        }

	    /// <summary>
	    /// Each texture corner is mapped to the matching quad corner, so the image is not flipped.
	    /// </summary>
	    private void CalcUV()
	    {
		    // ↘
		    uvs[0] = new Vector2(0f, 0f);

		    // ↗
		    uvs[1] = new Vector2(0f, 1f);

		    // ↖
		    uvs[2] = new Vector2(1f, 1f);

		    // ↙
		    uvs[3] = new Vector2(1f, 0f);

		    mesh.uv = uvs;
	    }

	    /// <summary>
	    /// The material copy and the mesh created by this component are destroyed here.
	    /// </summary>
	    private void OnDestroy()
	    {
		    if (meshRenderer != null && meshRenderer.material != null)
		    {
			    Destroy(meshRenderer.material);
		    }

		    if (mesh != null)
		    {
			    Destroy(mesh);
		    }
	    }
}
