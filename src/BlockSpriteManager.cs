/*
 * Cuts an 8-pixel sprite for every object tagged "block" when asked, either once through setSprite
 * or every frame through alwaysSetSprite. Each block's BlockSpriteData names a blockData entry by
 * name, and that entry's mod picks the cut rule. For mods 1 and 2, the layer, the direction
 * character and the info index select a tile corner from the sliceData tables. Blocks whose name
 * matches no entry are counted and logged as misses.
 */
using System.Collections;
using UnityEngine;

public class BlockSpriteManager : MonoBehaviour
{
    public bool setSprite;
    public bool alwaysSetSprite;
    public Sprite[] bl;
    private GameObject[] blockList;
    public blockData[] blockDataList;
    private float notFindNum = 0;
    public sliceData d1_0;
    public sliceData d1_1;
    public sliceData d2_0;
    /// <summary>
    /// Builds fresh tables on every pass, so the lists never collect duplicate entries. Each
    /// Vector2 is the bottom-left pixel of a tile, and info picks among a letter's entries.
    /// </summary>
    public void initData(){
        d1_0 = new sliceData();
        d1_0.q.Add(new Vector2(0,40));d1_0.q.Add(new Vector2(48,40));
        d1_0.w.Add(new Vector2(8,40));d1_0.w.Add(new Vector2(16,40));d1_0.w.Add(new Vector2(24,40));d1_0.w.Add(new Vector2(32,40));
        d1_0.e.Add(new Vector2(40,40));d1_0.e.Add(new Vector2(56,40));

        d1_0.a.Add(new Vector2(0,8));d1_0.a.Add(new Vector2(0,16));d1_0.a.Add(new Vector2(0,24));d1_0.a.Add(new Vector2(0,32));
        d1_0.d.Add(new Vector2(40,8));d1_0.d.Add(new Vector2(40,16));d1_0.d.Add(new Vector2(40,24));d1_0.d.Add(new Vector2(40,32));
        
        d1_0.z.Add(new Vector2(0,0));d1_0.z.Add(new Vector2(48,0));
        d1_0.x.Add(new Vector2(8,0));d1_0.x.Add(new Vector2(16,0));d1_0.x.Add(new Vector2(24,0));d1_0.x.Add(new Vector2(32,0));
        d1_0.c.Add(new Vector2(40,0));d1_0.c.Add(new Vector2(56,0));

        d1_1 = new sliceData();
        d1_1.q.Add(new Vector2(8,32));
        d1_1.w.Add(new Vector2(16,32));d1_1.w.Add(new Vector2(24,32));
        d1_1.e.Add(new Vector2(32,32));
        d1_1.a.Add(new Vector2(8,24));d1_1.a.Add(new Vector2(8,16));
        d1_1.d.Add(new Vector2(32,16));d1_1.d.Add(new Vector2(32,24));
        d1_1.z.Add(new Vector2(8,8));
        d1_1.x.Add(new Vector2(16,8));
        d1_1.x.Add(new Vector2(24,8));
        d1_1.c.Add(new Vector2(32,8));

        d2_0 = new sliceData();
        d2_0.q.Add(new Vector2(0,40));
        d2_0.w.Add(new Vector2(8,40));d2_0.w.Add(new Vector2(16,40));d2_0.w.Add(new Vector2(24,40));d2_0.w.Add(new Vector2(32,40));
        d2_0.e.Add(new Vector2(40,40));

        d2_0.a.Add(new Vector2(0,8));d2_0.a.Add(new Vector2(0,16));d2_0.a.Add(new Vector2(0,24));d2_0.a.Add(new Vector2(0,32));
        d2_0.d.Add(new Vector2(40,8));d2_0.d.Add(new Vector2(40,16));d2_0.d.Add(new Vector2(40,24));d2_0.d.Add(new Vector2(40,32));
        
        d2_0.z.Add(new Vector2(0,0));
        d2_0.x.Add(new Vector2(8,0));d2_0.x.Add(new Vector2(16,0));d2_0.x.Add(new Vector2(24,0));d2_0.x.Add(new Vector2(32,0));
        d2_0.c.Add(new Vector2(40,0));
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // setSprite is a one-shot request cleared before running. alwaysSetSprite rebuilds every
        // sprite each frame, creating new Sprite objects every time.
        if(setSprite){setSprite = false;setAllSprite();}
        if(alwaysSetSprite)setAllSprite();
    }

    public void setAllSprite(){
        initData();
        notFindNum = 0;
        blockList = GameObject.FindGameObjectsWithTag("block");
        for(int i =0;i<blockList.Length;i++){
            setPerSprite(blockList[i].GetComponent<BlockSpriteData>());
        }
        // Blocks with an empty blockType, or with a null sprite from getTexture, are counted as
        // set here.
        Debug.Log((blockList.Length-notFindNum).ToString()+"blocks have set. "+notFindNum.ToString()+"blocks not find texture");
    }
    
    /// <summary>
    /// The first entry whose name equals blockType wins. An empty blockType is skipped without
    /// counting as a miss.
    /// </summary>
    public void setPerSprite(BlockSpriteData data){
        if(data.blockType!=""){
            for(int i =0;i<blockDataList.Length;i++){
                if(blockDataList[i].name == data.blockType){
                    data.GetComponent<SpriteRenderer>().sprite = getTexture(blockDataList[i],data);
                    return;
                }
            }
            notFindNum++;
        }
    }

    /// <summary>
    /// Mod 0 always takes tile (8,0). Mods 1 and 2 use a table for layer 0 and share d1_1 for layer
    /// 1, while layer 2 and mod 3 use fixed tiles for q, e, z and c only. Any other combination
    /// returns null, which the caller still assigns as the sprite.
    /// </summary>
    public Sprite getTexture(blockData bd, BlockSpriteData data){
        switch(bd.mod){
            case 0:
                return genSprite(bd.tex, 8,0, 8);
            case 1:
                // Example: dri 'w' with info 2 gives d1_0.w[2] = (24,40), so the cut is
                // Rect(24,40,8,8). With info 7 it falls back to w[0] = (8,40).
                if(data.layer==0)return genSprite(bd.tex, d1_0.getPoint(data.dri, data.info), 8);
                if(data.layer==1)return genSprite(bd.tex, d1_1.getPoint(data.dri, data.info), 8);
                if(data.layer==2){
                    switch(data.dri){
                        case 'q':
                            return genSprite(bd.tex, 16,24,8);
                        case 'e':
                            return genSprite(bd.tex, 24,24,8);
                        case 'z':
                            return genSprite(bd.tex, 16,16,8);
                        case 'c':
                            return genSprite(bd.tex, 24,16,8);
                    }
                }
                break;
            case 2:
                if(data.layer==0)return genSprite(bd.tex, d2_0.getPoint(data.dri, data.info), 8);
                if(data.layer==1)return genSprite(bd.tex, d1_1.getPoint(data.dri, data.info), 8);
                if(data.layer==2){
                    switch(data.dri){
                        case 'q':
                            return genSprite(bd.tex, 16,24,8);
                        case 'e':
                            return genSprite(bd.tex, 24,24,8);
                        case 'z':
                            return genSprite(bd.tex, 16,16,8);
                        case 'c':
                            return genSprite(bd.tex, 24,16,8);
                    }
                }
                break;
            case 3:
                switch(data.dri){
                    case 'q':
                        return genSprite(bd.tex, 0,8,8);
                    case 'e':
                        return genSprite(bd.tex, 8,8,8);
                    case 'z':
                        return genSprite(bd.tex, 0,0,8);
                    case 'c':
                        return genSprite(bd.tex, 8,0,8);
                }
                break;
        }        
        return null;
    }

    public Sprite genSprite(Texture2D tex, int x, int y, int l){
        // The Rect is in texture pixels, with the pivot at the sprite's bottom-left corner. At 16
        // pixels per unit, an 8-pixel tile is 0.5 world units wide.
        return Sprite.Create(tex,new Rect(x,y,l,l), new Vector2(0,0), 16);
    }

    public Sprite genSprite(Texture2D tex, Vector2 xy, int l){
        return Sprite.Create(tex,new Rect(xy.x,xy.y,l,l), new Vector2(0,0), 16);
    }



}

/// <summary>
/// One texture entry, serialized so it can be set in the inspector, matched by name against
/// BlockSpriteData.blockType.
/// </summary>
[System.Serializable]
public class blockData
{
    public Texture2D tex;
    public int mod;
    public string name;
}

/// <summary>
/// Nine lists of tile corners keyed by letter. initData never fills s.
/// </summary>
public class sliceData
{
    public ArrayList q;
    public ArrayList w;
    public ArrayList e;
    public ArrayList a;
    public ArrayList s;
    public ArrayList d;
    public ArrayList z;
    public ArrayList x;
    public ArrayList c;
    private ArrayList tem;
    public sliceData(){
        q = new ArrayList();
        w = new ArrayList();
        e = new ArrayList();
        a = new ArrayList();
        s = new ArrayList();
        d = new ArrayList();
        z = new ArrayList();
        x = new ArrayList();
        c = new ArrayList();
    }

    /// <summary>
    /// An unknown character returns (0,0). An index at or past the list's end falls back to element
    /// 0, so the chosen list needs at least one entry.
    /// </summary>
    public Vector2 getPoint(char cc,int n){
        switch(cc){
            case 'q':
                tem = q;
                break;
            case 'w':
                tem = w;
                break;
            case 'e':
                tem = e;
                break;
            case 'a':
                tem = a;
                break;
            case 's':
                tem = s;
                break;
            case 'd':
                tem = d;
                break;    
            case 'z':
                tem = z;
                break;
            case 'x':
                tem = x;
                break;
            case 'c':
                tem = c;
                break;      
            default :
                return new Vector2(0,0);       
        }
        if(n<tem.Count)return (Vector2)tem[n];
        else return (Vector2)tem[0];
    }
}
