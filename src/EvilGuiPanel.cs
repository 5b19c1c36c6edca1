/*
 * Builds and redraws a nine-slice background mesh for a GUI panel. The create overloads make a
 * GameObject carrying a MeshFilter, a MeshRenderer and this component, give it the "Generic" skin,
 * size and align it, and register it under an optional parent. onStateChange and onSkinChange copy
 * the background texture, material, tint and border size from actualState, flag the material for
 * reapplication and call refresh. onComponentChange then calls drawPlane with the resolved size,
 * which rebuilds the mesh as four fixed corners, edge strips tiled along one axis and a tiled
 * center, and pushes material settings on the first draw after each change.
 */
using UnityEngine;
using KopiLua;

public class EvilGuiPanel : EvilGuiComponent
{
    public Texture2D guiSkin;
    public Material guiMaterial;
    /// <summary>
    /// Pixel size of the background texture. It is updated only when a texture is present, so a
    /// state without one keeps the previous size, which is zero before any texture has been seen.
    /// </summary>
    protected int texture_size_x;
    protected int texture_size_y;
    /// <summary>
    /// Border width in pixels. It sets both the width of the fixed edges on the panel and the width
    /// of the edge band cut out of the texture.
    /// </summary>
    public int borderSize = 64;
    /// <summary>
    /// Tint written to the material's _Color. It is reloaded from actualState on every state or
    /// skin change, which replaces any color set through setColor.
    /// </summary>
    Color newColor;
    /// <summary>
    /// When true, the next drawPlane assigns material, texture and color to the renderer. State and
    /// skin changes set it back to true.
    /// </summary>
    bool firstTime = true;
    
    public EvilGuiPanel()
    {

    }

	/// <summary>
	/// Creates a top-left aligned panel with no parent.
	/// </summary>
	public static EvilGuiPanel create(string name, float x, float y, float w, float h)
	{
		return EvilGuiPanel.create(name, x, y, w, h, null, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
	}
	
    public static EvilGuiPanel create(string name, float x, float y, float w, float h, EvilGuiComponent parentComponent)
    {
        return EvilGuiPanel.create(name, x, y, w, h, parentComponent, EvilGuiComponent.Align.Top, EvilGuiComponent.Align.Left);
    }
	
    public static EvilGuiPanel create(string name, float x, float y, float w, float h, EvilGuiComponent parentComponent, EvilGuiComponent.Align verticalAlign, EvilGuiComponent.Align horizontalAlign)
    {
        EvilGui evilgui = EvilGui.instance();

        GameObject thegui = new GameObject();
        // The MeshFilter and MeshRenderer must exist because drawPlane and the color methods read
        // them from this GameObject.
        thegui.AddComponent("MeshFilter");
        thegui.AddComponent("MeshRenderer");
        EvilGuiPanel script = (EvilGuiPanel)thegui.AddComponent("EvilGuiPanel");

        script.setName(name);


        script.setSkin("Generic");
        script.InitGui(x, y, w, h, verticalAlign, horizontalAlign);


        script.evilgui = evilgui;

        script.attachTransform = script.transform;
        script.register(parentComponent);

        return script;
    }
    
	/// <summary>
	/// Copies the new state's background settings before calling the base handler, then forces
	/// material reapplication and a redraw.
	/// </summary>
	public override void onStateChange(GuiState state)
	{
		guiSkin = actualState.backGroundTexture;
		guiMaterial = actualState.backGroundMaterial;
		this.newColor = actualState.backGroundColor;
		borderSize = actualState.backGroundBorderSize;
		
		if (guiSkin != null)
		{
			this.texture_size_x = guiSkin.width;
			this.texture_size_y = guiSkin.height;
		}
		
		base.onStateChange(state);

        firstTime = true;
        this.refresh();
	}
	
    /// <summary>
    /// Does the same copy as onStateChange but without the base call. guiSkin is tested through
    /// Unity's object-to-bool conversion, which is false for a null or destroyed texture.
    /// </summary>
    public override void onSkinChange(string skinName)
    {
		guiSkin = actualState.backGroundTexture;
		guiMaterial = actualState.backGroundMaterial;
		this.newColor = actualState.backGroundColor;
		borderSize = actualState.backGroundBorderSize;
		
		if (guiSkin)
		{
			this.texture_size_x = guiSkin.width;
			this.texture_size_y = guiSkin.height;
		}
		
        firstTime = true;
        this.refresh();
    }
	
	void Start()
	{
	}

    /// <summary>
    /// Only _w and _h shape the mesh. It is built from the local origin, and _x and _y are not
    /// read.
    /// </summary>
    public void drawPlane(int _x, int _y, int _w, int _h)
    {
        // The Map2D calls below are computed with the camera at 100.1; the size is set back to
        // 100.0 before returning.
        guiCamera.orthographicSize = 100.1f;

        // Clamps the size so the panel is never narrower or shorter than its two borders, since a
        // smaller size would make the middle span negative.
        _w = Mathf.Max(_w, actualState.backGroundBorderSize * 2); 
        _h = Mathf.Max(_h, actualState.backGroundBorderSize * 2);

        Vector3[] vertices;
        Vector2[] uvs;
        int[] triangles;

        // Subtracting p0 turns the mapped points into pure lengths. P3 is the whole panel, P2 is
        // the panel's middle between the borders, and P1 is the texture's middle, which is the
        // size of one repeated tile.
        Vector3 p0 = Map2D(0, 0);
        Vector3 p3 = Map2D(_w, _h); // x and y of the actual plane
        Vector3 p2 = Map2D(_w - borderSize * 2, _h - borderSize * 2);
        Vector3 p1 = Map2D(this.texture_size_x - borderSize * 2, this.texture_size_y - borderSize * 2);

        Vector3 P3 = p3 - p0;
        Vector3 P2 = p2 - p0;
        Vector3 P1 = p1 - p0;

        // Converts the border to mesh units by the share of the mapped width that one pixel takes.
        // For example, if 200 pixels map to 2 units, a 64-pixel border becomes 0.64 units.
        float borderlength_x = this.borderSize * P3.x / _w;
        float borderlength_z = this.borderSize * P3.z / _h;

        // Gives the border as a texture-coordinate fraction. For example, 64 / 256 = 0.25, so the
        // texture's middle spans 0.25 to 0.75.
        float border_uv_x = this.borderSize / (float)this.texture_size_x;
        float border_uv_z = this.borderSize / (float)this.texture_size_y;

        // Counts the tiles needed to cover the middle. With Map2D proportional, a 400-pixel panel
        // with a 64 border on a 256 texture gives 272 / 128 = 2.125, so there are three tiles and
        // the last covers 0.125 of a tile. A whole count gives a ratio of 0, and every tile is
        // full.
        float howmany_x = P2.x / P1.x;
        int whole_howmany_x = (int)Mathf.Ceil(howmany_x);
        float last_x = Mathf.Floor(howmany_x);
        float last_ratio_x = howmany_x - last_x;

        float howmany_z = P2.z / P1.z;
        int whole_howmany_z = (int)Mathf.Ceil(howmany_z);
        float last_z = Mathf.Floor(howmany_z);
        float last_ratio_z = howmany_z - last_z;

        // The vertex count is 16 for the 4x4 border grid, plus 8 per x tile for the top and bottom
        // strips, 8 per z tile for the left and right strips, and 4 per center tile. The triangle
        // array follows the same layout with 24, 12, 12 and 6 indices.
        vertices = new Vector3[16 + (8 * whole_howmany_x) + (8 * whole_howmany_z) + (4 * whole_howmany_x * whole_howmany_z)];
        uvs = new Vector2[16 + (8 * whole_howmany_x) + (8 * whole_howmany_z) + (4 * whole_howmany_x * whole_howmany_z)];


        // Vertices
        // ------- Border plus four corners
        vertices[0] = new Vector3(0, 0, 0);
        // The 16 points form a 4x4 grid with index = row * 4 + column. Its rows and columns lie on
        // the outer edges and the inner border lines, and only its corner cells get triangles.
        vertices[1] = new Vector3(0 + borderlength_x, 0, 0);
        vertices[2] = new Vector3(P3.x - borderlength_x, 0, 0);
        vertices[3] = new Vector3(P3.x, 0, 0);

        vertices[4] = new Vector3(0, 0, 0 + borderlength_z);
        vertices[5] = new Vector3(0 + borderlength_x, 0, 0 + borderlength_z);
        vertices[6] = new Vector3(P3.x - borderlength_x, 0, 0 + borderlength_z);
        vertices[7] = new Vector3(P3.x, 0, 0 + borderlength_z);

        vertices[8] = new Vector3(0, 0, P3.z - borderlength_z);
        vertices[9] = new Vector3(0 + borderlength_x, 0, P3.z - borderlength_z);
        vertices[10] = new Vector3(P3.x - borderlength_x, 0, P3.z - borderlength_z);
        vertices[11] = new Vector3(P3.x, 0, P3.z - borderlength_z);

        vertices[12] = new Vector3(0, 0, P3.z);
        vertices[13] = new Vector3(0 + borderlength_x, 0, P3.z);
        vertices[14] = new Vector3(P3.x - borderlength_x, 0, P3.z);
        vertices[15] = new Vector3(P3.x, 0, P3.z);

        // UVs 
        uvs[0] = new Vector2(0, 0);
        // The UVs mirror the grid, so each corner cell shows the matching corner square of the
        // texture.
        uvs[1] = new Vector2(border_uv_x, 0);
        uvs[2] = new Vector2(1 - border_uv_x, 0);
        uvs[3] = new Vector2(1, 0);

        uvs[4] = new Vector2(0, border_uv_z);
        uvs[5] = new Vector2(border_uv_x, border_uv_z);
        uvs[6] = new Vector2(1 - border_uv_x, border_uv_z);
        uvs[7] = new Vector2(1, border_uv_z);

        uvs[8] = new Vector2(0, 1 - border_uv_z);
        uvs[9] = new Vector2(border_uv_x, 1 - border_uv_z);
        uvs[10] = new Vector2(1 - border_uv_x, 1 - border_uv_z);
        uvs[11] = new Vector2(1, 1 - border_uv_z);

        uvs[12] = new Vector2(0, 1);
        uvs[13] = new Vector2(border_uv_x, 1);
        uvs[14] = new Vector2(1 - border_uv_x, 1);
        uvs[15] = new Vector2(1, 1);

        // Triangles
        triangles = new int[24 + (12 * whole_howmany_x) + (12 * whole_howmany_z) + (6 * whole_howmany_x * whole_howmany_z)];

        // Two triangles cover each corner cell: bottom-left (0,1,5,4), bottom-right (2,3,7,6),
        // top-left (8,9,13,12) and top-right (10,11,15,14). The grid's edge and middle cells get
        // no triangles and are covered by the tiled quads below.
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 5;

        triangles[3] = 0;
        triangles[4] = 5;
        triangles[5] = 4;

        triangles[6] = 2;
        triangles[7] = 3;
        triangles[8] = 7;

        triangles[9] = 2;
        triangles[10] = 7;
        triangles[11] = 6;

        triangles[12] = 8;
        triangles[13] = 9;
        triangles[14] = 13;

        triangles[15] = 8;
        triangles[16] = 13;
        triangles[17] = 12;

        triangles[18] = 10;
        triangles[19] = 11;
        triangles[20] = 15;

        triangles[21] = 10;
        triangles[22] = 15;
        triangles[23] = 14;



        // Middle of the panel
        for (int i = 0; i < whole_howmany_x; i++)
        {
            // Lays tiles along x for the bottom and top strips; each tile uses 8 vertices and 12
            // indices stored after the corner data.
            int v = 16 + i * 8;
            int t = 24 + i * 12;

            float ratio = last_ratio_x;

            // Every tile but the last is full. The last is full only when the count came out
            // whole; otherwise it is shortened to last_ratio_x.
            if (i < whole_howmany_x - 1 || (i == whole_howmany_x - 1 && last_ratio_x == 0))
                ratio = 1.0f;

            vertices[v] = new Vector3(borderlength_x + P1.x * i, 0, 0);
            vertices[v + 1] = new Vector3(borderlength_x + P1.x * i + P1.x * ratio, 0, 0);
            vertices[v + 2] = new Vector3(borderlength_x + P1.x * i, 0, borderlength_z);
            vertices[v + 3] = new Vector3(borderlength_x + P1.x * i + P1.x * ratio, 0, borderlength_z);

            vertices[v + 4] = new Vector3(borderlength_x + P1.x * i, 0, P3.z - borderlength_z);
            vertices[v + 5] = new Vector3(borderlength_x + P1.x * i + P1.x * ratio, 0, P3.z - borderlength_z);
            vertices[v + 6] = new Vector3(borderlength_x + P1.x * i, 0, P3.z);
            vertices[v + 7] = new Vector3(borderlength_x + P1.x * i + P1.x * ratio, 0, P3.z);

            float howmany_uv_x = 1 - (border_uv_x * 2);

            uvs[v] = new Vector2(border_uv_x, 0);
            // The UVs are cut by the same ratio, so a partial tile shows the start of the
            // texture's middle instead of a squashed copy.
            uvs[v + 1] = new Vector2(border_uv_x + howmany_uv_x * ratio, 0);
            uvs[v + 2] = new Vector2(border_uv_x, border_uv_z);
            uvs[v + 3] = new Vector2(border_uv_x + howmany_uv_x * ratio, border_uv_z);

            uvs[v + 4] = new Vector2(border_uv_x, 1 - border_uv_z);
            uvs[v + 5] = new Vector2(border_uv_x + howmany_uv_x * ratio, 1 - border_uv_z);
            uvs[v + 6] = new Vector2(border_uv_x, 1);
            uvs[v + 7] = new Vector2(border_uv_x + howmany_uv_x * ratio, 1);



            triangles[t] = v;
            triangles[t + 1] = v + 1;
            triangles[t + 2] = v + 3;

            triangles[t + 3] = v;
            triangles[t + 4] = v + 3;
            triangles[t + 5] = v + 2;

            triangles[t + 6] = v + 4;
            triangles[t + 7] = v + 5;
            triangles[t + 8] = v + 7;

            triangles[t + 9] = v + 4;
            triangles[t + 10] = v + 7;
            triangles[t + 11] = v + 6;

        }

        for (int i = 0; i < whole_howmany_z; i++)
        {
            // Lays tiles along z for the left and right strips, stored after all x tiles, with the
            // same last-tile rule using last_ratio_z.
            int v = 16 + whole_howmany_x * 8 + i * 8;
            int t = 24 + whole_howmany_x * 12 + i * 12;

            float ratio = last_ratio_z;

            if (v >= vertices.Length)
                continue;

            if (i < whole_howmany_z - 1 || (i == whole_howmany_z - 1 && last_ratio_z == 0))
                ratio = 1.0f;

            vertices[v] = new Vector3(0, 0, borderlength_z + P1.z * i);
            vertices[v + 1] = new Vector3(borderlength_x, 0, borderlength_z + P1.z * i);
            vertices[v + 2] = new Vector3(0, 0, borderlength_z + P1.z * i + P1.z * ratio);
            vertices[v + 3] = new Vector3(borderlength_x, 0, borderlength_z + P1.z * i + P1.z * ratio);

            vertices[v + 4] = new Vector3(P3.x - borderlength_x, 0, borderlength_z + P1.z * i);
            vertices[v + 5] = new Vector3(P3.x, 0, borderlength_z + P1.z * i);
            vertices[v + 6] = new Vector3(P3.x - borderlength_x, 0, borderlength_z + P1.z * i + P1.z * ratio);
            vertices[v + 7] = new Vector3(P3.x, 0, borderlength_z + P1.z * i + P1.z * ratio);

            float howmany_uv_z = 1 - (border_uv_z * 2);

            uvs[v] = new Vector2(0, border_uv_z);
            uvs[v + 1] = new Vector2(border_uv_x, border_uv_z);
            uvs[v + 2] = new Vector2(0, border_uv_z + howmany_uv_z * ratio);
            uvs[v + 3] = new Vector2(border_uv_x, border_uv_z + howmany_uv_z * ratio);

            uvs[v + 4] = new Vector2(1 - border_uv_x, border_uv_z);
            uvs[v + 5] = new Vector2(1, border_uv_z);
            uvs[v + 6] = new Vector2(1 - border_uv_x, border_uv_z + howmany_uv_z * ratio);
            uvs[v + 7] = new Vector2(1, border_uv_z + howmany_uv_z * ratio);

            triangles[t] = v;
            triangles[t + 1] = v + 1;
            triangles[t + 2] = v + 3;

            triangles[t + 3] = v;
            triangles[t + 4] = v + 3;
            triangles[t + 5] = v + 2;

            triangles[t + 6] = v + 4;
            triangles[t + 7] = v + 5;
            triangles[t + 8] = v + 7;

            triangles[t + 9] = v + 4;
            triangles[t + 10] = v + 7;
            triangles[t + 11] = v + 6;
        }


        for (int x = 0; x < whole_howmany_x; x++)
        {
            for (int z = 0; z < whole_howmany_z; z++)
            {
                // Center tiles use one quad each, stored x-major after both strip blocks. For
                // example, with 3 tiles each way, x 1 and z 2 land at 16 + 24 + 24 + 12 + 8 = 84.
                int v = 16 + whole_howmany_x * 8 + whole_howmany_z * 8 + x * whole_howmany_z * 4 + z * 4;
                int t = 24 + whole_howmany_x * 12 + whole_howmany_z * 12 + x * whole_howmany_z * 6 + z * 6;

                float ratio_z = last_ratio_z;
                float ratio_x = last_ratio_x;

                // A tile in the last row or column is cut only on that axis, so the far corner
                // tile can be partial in both.
                if (z < whole_howmany_z - 1 || (z == whole_howmany_z - 1 && last_ratio_z == 0))
                    ratio_z = 1.0f;


                if (x < whole_howmany_x - 1 || (x == whole_howmany_x - 1 && last_ratio_x == 0))
                    ratio_x = 1.0f;

                vertices[v] = new Vector3(borderlength_x + P1.x * x, 0, borderlength_z + P1.z * z);
                vertices[v + 1] = new Vector3(borderlength_x + P1.x * x + P1.x * ratio_x, 0, borderlength_z + P1.z * z);
                vertices[v + 2] = new Vector3(borderlength_x + P1.x * x, 0, borderlength_z + P1.z * z + P1.z * ratio_z);
                vertices[v + 3] = new Vector3(borderlength_x + P1.x * x + P1.x * ratio_x, 0, borderlength_z + P1.z * z + P1.z * ratio_z);

                float howmany_uv_z = 1 - (border_uv_z * 2);
                float howmany_uv_x = 1 - (border_uv_x * 2);

                uvs[v] = new Vector2(border_uv_x, border_uv_z);
                uvs[v + 1] = new Vector2(border_uv_x + howmany_uv_x * ratio_x, border_uv_z);
                uvs[v + 2] = new Vector2(border_uv_x, border_uv_z + howmany_uv_z * ratio_z);
                uvs[v + 3] = new Vector2(border_uv_x + howmany_uv_x * ratio_x, border_uv_z + howmany_uv_z * ratio_z);

                triangles[t] = v;
                triangles[t + 1] = v + 1;
                triangles[t + 2] = v + 3;

                triangles[t + 3] = v;
                triangles[t + 4] = v + 3;
                triangles[t + 5] = v + 2;
            }
        }



        Mesh m = base.GetComponent<MeshFilter>().mesh;

        // Clearing first drops the old triangles, so assigning a shorter vertex array does not
        // leave indices pointing past its end.
        m.Clear();
        m.vertices = vertices;
        m.uv = uvs;
        m.triangles = triangles;

        // Material, texture and color are pushed once per state or skin change; later redraws only
        // replace the geometry.
        if (firstTime)
        {
            this.renderer.material = guiMaterial;
            this.renderer.material.SetTexture("_Diffuse", guiSkin);
            this.renderer.material.SetColor("_Color", newColor);
            firstTime = false;

        }

        guiCamera.orthographicSize = 100.0f;
    }

    /// <summary>
    /// Redraws with the component's resolved width and height.
    /// </summary>
    public override void onComponentChange()
    {
        drawPlane(rx, ry, rw, rh);
    }


    public override void setColor(Color _color)
    {
        // The color takes effect at once but is not written to actualState, so the next state or
        // skin change restores the state's background color.
        newColor = _color;
        this.renderer.material.SetColor("_Color", newColor);
    }

    public override Color getColor()
    {
        // Returns yellow when there is no renderer or material to read.
        if(this.renderer == null || this.renderer.material == null) return Color.yellow;
        return this.renderer.material.GetColor("_Color");
    }
}
