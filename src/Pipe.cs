/*
 * Hands out pipe objects from the base CPropFactory and, on each Pop, gives the object's
 * ComponentData three parallel point lists (left, mid, right) read from its mesh. The pipe name is
 * the second segment of the construction path; the start-point path leaves it empty, and then Pop
 * returns objects untouched. On the first Pop with a name, the mesh vertices are read once and
 * sorted into the lists by a per-name branch that copies fixed vertex index ranges, steps along z
 * in 3.98 increments, or builds a fixed zigzag. Later pops reuse those same lists, and only
 * NewComponent9 also fills a second set, which is passed through InitOtherPos.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Pipe : CPropFactory{
    
    /// <summary>
    /// Selects the vertex branch in InitListFromVert and the child name searched for in
    /// InitListPosData and Pop; it stays empty for the start-point path.
    /// </summary>
    string m_strPipeName;

    /// <summary>
    /// 管体上下左右四个点
    /// </summary>
    protected List<Vector3> m_listLeftPos;
    protected List<Vector3> m_listMidPos;
    protected List<Vector3> m_listRightPos;

    /// <summary>
    /// 管体上下左右另外四个点
    /// </summary>
    protected List<Vector3> m_otherLeftPos;
    /// <summary>
    /// These stay null unless the name is NewComponent9, and Pop calls InitOtherPos only when they
    /// are non-null.
    /// </summary>
    protected List<Vector3> m_otherMidPos;
    protected List<Vector3> m_otherRightPos;

    /// <summary>
    /// The path sets both the base and the pipe name.
    /// </summary>
    public Pipe(string path) : base(path)
    {
        InitData(path);
        
    }
    /// <summary>
    /// The base gets the prefab here, but the pipe name still comes from the path.
    /// </summary>
    public Pipe(string path,GameObject prefabPipe) : base(prefabPipe)
    {
        InitData(path);
    }

    /// <summary>
    /// Example: "Pipe/NewComponent5" splits into {"Pipe", "NewComponent5"}, so the name becomes
    /// "NewComponent5"; any other path needs at least one '/' for index 1 to exist.
    /// </summary>
    void InitData(string path)
    {
        m_strPipeName = string.Empty;
        string[] array_strPath = path.Split('/');
        // The start point keeps an empty name, which makes Pop skip all list work for it.
        if (!path.Equals("Pipe/ComponentStartPoint"))
        {
            m_strPipeName = array_strPath[1];
        }
	}

    /// <summary>
    /// Runs once per Pipe, from the first Pop with a name, because Pop calls it only while
    /// m_listLeftPos is null.
    /// </summary>
    void InitListPosData(GameObject objPipe)
    {
        // The lists are created before any early return, so even when no mesh is found they end up
        // non-null and empty, and Pop will not try again.
        m_listLeftPos = new List<Vector3>();
        m_listMidPos = new List<Vector3>();
        m_listRightPos = new List<Vector3>();

        MeshFilter mf = objPipe.GetComponent<MeshFilter>();
        // Falls back to a child named after the pipe when the popped object has no MeshFilter of
        // its own.
        if (mf == null)
        {
            Transform child = objPipe.transform.FindChild(m_strPipeName);
            if (child == null)
            {
                return;
            }
            mf = child.gameObject.GetComponent<MeshFilter>();            
        }
        
        // sharedMesh is read without being modified, and Unity's mesh vertices are in the mesh's
        // local space, so every point in the lists is local to that mesh.
        Mesh mesh = mf.sharedMesh;
        if (mesh == null)
        {
            Debug.Log(m_strPipeName);
        }
        Vector3[] arrVert = mesh.vertices;

        InitListFromVert(arrVert);

    }

    /// <summary>
    /// Each branch gives the three lists the same number of points, and a name matching no branch
    /// leaves them empty.
    /// </summary>
    void InitListFromVert(Vector3[] arrVert)
    {
        if (m_strPipeName.Equals("NewComponent0"))
        {
            Vector3 pos = arrVert[3];
            float distance = 3.98f;
            pos.z -= distance;

            // The points step down from vertex 3's z by 3.98 while they stay strictly above vertex
            // 18's z. Example: with z 0 at vertex 3 and -10 at vertex 18, points land at -3.98 and
            // -7.96, and -11.94 stops the loop. Mid and right keep the x and y of vertices 5 and 7
            // at the same z.
            while (pos.z > arrVert[18].z)
            {
                m_listLeftPos.Add(pos);
                m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, pos.z));
                m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, pos.z));
                pos.z -= distance;
            }

        }
        else if (m_strPipeName.Equals("NewComponent2") || m_strPipeName.Equals("NewComponent3") || m_strPipeName.Equals("NewComponent4"))
        {

            // Three 80-vertex ranges (251–330, 411–490, 571–650) go to right, mid and left;
            // NewComponent7 and NewComponent15 use the same ranges with left and right swapped.
            for (int i = 251; i <= 330; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            for (int i = 411; i <= 490; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            for (int i = 571; i <= 650; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }

        }
        else if (m_strPipeName.Equals("NewComponent7"))
        {
            for (int i = 251; i <= 330; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            for (int i = 411; i <= 490; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            for (int i = 571; i <= 650; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent18") || m_strPipeName.Equals("NewComponent19"))
        {
            // Walks each range backwards over 79 vertices and closes it with vertex 3, 5 or 7,
            // giving 80 points per list; NewComponent21 fills the lists the same way.
            for (int i = 329; i >= 251; i--)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[3]);

            for (int i = 489; i >= 411; i--)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[5]);

            for (int i = 649; i >= 571; i--)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[7]);
        }
        else if (m_strPipeName.Equals("NewComponent5"))
        {
            // Uses the ranges 240, 400 and 560 plus 0–79, which sit 11 below the ranges of the
            // other 80-point branches.
            for (int i = 560; i <= 639; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            for (int i = 400; i <= 479; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            for (int i = 240; i <= 319; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
        }else if (m_strPipeName.Equals("NewComponent6")){
            // Same stepping as NewComponent0, ending at vertex 18's z.
            Vector3 pos = arrVert[3];
            float distance = 3.98f;
            pos.z -= distance;

            while (pos.z > arrVert[18].z)
            {
                m_listLeftPos.Add(pos);
                m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, pos.z));
                m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, pos.z));
                pos.z -= distance;
            }
        } else if (m_strPipeName.Equals("NewComponent9")) {

            // Each main list gets 61 points, built from single vertices and runs of indices that
            // end in a 44-vertex range.
            m_listLeftPos.Add(arrVert[11]);
            for (int i=59;i<=73;i++){
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[284]);
            for (int i = 1112; i <= 1155; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
			
			m_listMidPos.Add(arrVert[13]);
			for(int i=89;i<=92;i++){
				m_listMidPos.Add(arrVert[i]);
			}
			m_listMidPos.Add(arrVert[0]);
			m_listMidPos.Add(arrVert[1]);
			for(int i=93;i<=101;i++){
				m_listMidPos.Add(arrVert[i]);
			}
			m_listMidPos.Add(arrVert[286]);
			for(int i=1200;i<=1243;i++){
				m_listMidPos.Add(arrVert[i]);
			}

            m_listRightPos.Add(arrVert[152]);
			for(int i=199;i<=208;i++){
                m_listRightPos.Add(arrVert[i]);
            }
			m_listRightPos.Add(arrVert[224]);
			m_listRightPos.Add(arrVert[234]);
			m_listRightPos.Add(arrVert[238]);
            m_listRightPos.Add(arrVert[6]);
            m_listRightPos.Add(arrVert[105]);
            m_listRightPos.Add(arrVert[288]);
            for (int i = 1288; i <= 1331; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }

            // The second set also reaches 61 points per list. It shares its opening vertices with
            // the main set (11, 13, 152 and the runs after them) and then differs.
            if (m_otherLeftPos == null)
            {
                m_otherLeftPos = new List<Vector3>();
                m_otherMidPos = new List<Vector3>();
                m_otherRightPos = new List<Vector3>();
            }

            m_otherLeftPos.Add(arrVert[11]);
            for (int i = 59; i <= 68; i++)
            {
                m_otherLeftPos.Add(arrVert[i]);
            }
            m_otherLeftPos.Add(arrVert[84]);
            m_otherLeftPos.Add(arrVert[98]);
            m_otherLeftPos.Add(arrVert[102]);
            m_otherLeftPos.Add(arrVert[6]);
            m_otherLeftPos.Add(arrVert[241]);
            m_otherLeftPos.Add(arrVert[299]);
            for (int i = 615; i <= 658; i++)
            {
                m_otherLeftPos.Add(arrVert[i]);
            }

            m_otherMidPos.Add(arrVert[13]);
            for (int i = 89; i <= 92; i++)
            {
                m_otherMidPos.Add(arrVert[i]);
            }
            m_otherMidPos.Add(arrVert[0]);
            m_otherMidPos.Add(arrVert[1]);
            for (int i = 229; i <= 237; i++)
            {
                m_otherMidPos.Add(arrVert[i]);
            }
            m_otherMidPos.Add(arrVert[297]);
            for (int i = 527; i <= 570; i++)
            {
                m_otherMidPos.Add(arrVert[i]);
            }

            m_otherRightPos.Add(arrVert[152]);
            for (int i = 199; i <= 213; i++)
            {
                m_otherRightPos.Add(arrVert[i]);
            }
            m_otherRightPos.Add(arrVert[295]);
            for (int i = 439; i <= 482; i++)
            {
                m_otherRightPos.Add(arrVert[i]);
            }

        }
        else if (m_strPipeName.Equals("NewComponent10"))
        {

            // Each list takes 40 vertices forward, 39 backwards and one closing vertex, 80 points
            // in all.
            for (int i = 131; i <= 170; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            for (int i = 617; i >= 579; i--)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[454]);

            for (int i = 211; i <= 250; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            for (int i = 695; i >= 657; i--)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[456]);

            for (int i = 291; i <= 330; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            for (int i = 773; i >= 735; i--)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[458]);
        }
        else if (m_strPipeName.Equals("NewComponent1") || m_strPipeName.Equals("NewComponent8"))
        {
            // The loop below reads up to index 650, so a mesh with fewer than 651 vertices leaves
            // the lists empty.
            if (arrVert.Length < 651)
            {
                Debug.Log(m_strPipeName);
                return;
            }
            // The branches skip 331–410 and 491–570, giving the same three 80-vertex ranges as
            // NewComponent2, with 251–330 going to the left list.
            for (int i = 251; i < 651; i++)
            {
                if (i >= 251 && i < 331)
                {
                    m_listLeftPos.Add(arrVert[i]);
                }
                else if (i >= 411 && i < 491)
                {
                    m_listMidPos.Add(arrVert[i]);
                }
                else if (i >= 571 && i < 651)
                {
                    m_listRightPos.Add(arrVert[i]);
                }
            }
        }
        else if (m_strPipeName.Equals("NewComponent17") || m_strPipeName.Equals("NewComponent20"))
        {
            // Same as the NewComponent18 walk, but the 571–650 range goes to the left list and
            // 251–330 to the right.
            for (int i = 649; i >= 571; i--)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[7]);

            for (int i = 489; i >= 411; i--)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[5]);

            for (int i = 329; i >= 251; i--)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[3]);
        }
        else if (m_strPipeName.Equals("NewComponent11") || m_strPipeName.Equals("NewComponent13"))
        {
            // Each list gets one start vertex, 40 consecutive vertices and one end vertex, 42
            // points. NewComponent12 and NewComponent14 match this with left and right swapped.
            m_listRightPos.Add(arrVert[3]);
            for (int i = 131; i <= 170; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[633]);

            m_listMidPos.Add(arrVert[5]);
            for (int i = 211; i <= 250; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[635]);

            m_listLeftPos.Add(arrVert[7]);
            for (int i = 291; i <= 330; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[637]);
        }
        else if (m_strPipeName.Equals("NewComponent12"))
        {
            m_listLeftPos.Add(arrVert[3]);
            for (int i = 131; i <= 170; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[633]);

            m_listMidPos.Add(arrVert[5]);
            for (int i = 211; i <= 250; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[635]);

            m_listRightPos.Add(arrVert[7]);
            for (int i = 291; i <= 330; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[637]);
        }
        else if (m_strPipeName.Equals("NewComponent14"))
        {
            m_listLeftPos.Add(arrVert[3]);
            for (int i = 131; i <= 170; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[633]);

            m_listMidPos.Add(arrVert[5]);
            for (int i = 211; i <= 250; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[635]);

            m_listRightPos.Add(arrVert[7]);
            for (int i = 291; i <= 330; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[637]);
        }
        else if (m_strPipeName.Equals("NewComponent15"))
        {
            for (int i = 571; i <= 650; i++)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            for (int i = 411; i <= 490; i++)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            for (int i = 251; i <= 330; i++)
            {
                m_listRightPos.Add(arrVert[i]);
            }
        }
        else if (m_strPipeName.Equals("NewComponent21"))
        {
            for (int i = 649; i >= 571; i--)
            {
                m_listRightPos.Add(arrVert[i]);
            }
            m_listRightPos.Add(arrVert[7]);

            for (int i = 489; i >= 411; i--)
            {
                m_listMidPos.Add(arrVert[i]);
            }
            m_listMidPos.Add(arrVert[5]);

            for (int i = 329; i >= 251; i--)
            {
                m_listLeftPos.Add(arrVert[i]);
            }
            m_listLeftPos.Add(arrVert[3]);
        }
        else if (m_strPipeName.Equals("NewComponent16") || m_strPipeName.Equals("NewComponent23") || m_strPipeName.Equals("NewComponent24"))
        {
            Vector3 pos = arrVert[3];
            float distance = 3.98f;
            pos.z -= distance;

            // The same stepping as NewComponent0, but it stops at vertex 14's z rather than vertex
            // 18's.
            while (pos.z > arrVert[14].z)
            {
                m_listLeftPos.Add(pos);
                m_listMidPos.Add(new Vector3(arrVert[5].x, arrVert[5].y, pos.z));
                m_listRightPos.Add(new Vector3(arrVert[7].x, arrVert[7].y, pos.z));
                pos.z -= distance;
            }

            // NewComponent23 gets one extra point at a fixed y of -15 and z of -161. Each line
            // keeps its own x: the left one vertex 3's (held by pos), the mid one vertex 5's.
            if (m_strPipeName.Equals("NewComponent23"))
            {
                m_listLeftPos.Add(new Vector3(pos.x, -15f, -161f));
                m_listMidPos.Add(new Vector3(arrVert[5].x, -15f, -161f));
                m_listRightPos.Add(new Vector3(arrVert[7].x, -15f, -161f));
            }

        }
        else if (m_strPipeName.Equals("NewComponent22"))
        {
            // Eleven points on a fixed zigzag: for i up to 5, x rises by 10 and z by 32.6 from
            // vertex 8. Past that, x = 100 - 10i and z keeps rising by 32.6 from vertex 8,
            // so i = 6 gives x 40 and z vertex 8's z + 195.6.
            float y = arrVert[8].y;
            float z = arrVert[8].z;

            for (int i = 0; i < 11; i++)
            {
                float x = 0;
                float tempz = z;
                if (i <= 5)
                {
                    x = i * 10;
                    tempz = z + i * 32.6f;
                }
                else
                {
                    x = 100 - i * 10;
                    tempz = z + i * 32.6f;
                }
                Vector3 pos = new Vector3(x, y, tempz);
                // The left and right points copy x from vertices 6 and 4 and share the zigzag
                // point's y and z, so the three lines stay parallel in height and depth.
                m_listLeftPos.Add(new Vector3(arrVert[6].x, pos.y, pos.z));
                m_listMidPos.Add(pos);
                m_listRightPos.Add(new Vector3(arrVert[4].x, pos.y, pos.z));
            }
        }
    }

    /// <summary>
    /// Only forwards to the base.
    /// </summary>
    public void Push(GameObject part)
    {
        base.Push(part);
    }

    /// <summary>
    /// Returns the object from base.Pop and, for named pipes, pushes the shared point lists into
    /// its ComponentData before returning it.
    /// </summary>
    public GameObject Pop()
    {

        GameObject obj = base.Pop();
	
        // The start point needs no lists, so even a null from the base goes straight back.
        if (m_strPipeName.Equals(string.Empty))
        {
            return obj;
        }

        if (obj == null)
        {
            Debug.Log("pipe is null");
            return null;
        }
        // When no child carries the pipe name, the popped object itself is used as both the mesh
        // source and the place to look for ComponentData.
        Transform pipeTransform = obj.transform.FindChild(m_strPipeName);

        if (pipeTransform == null)
        {
            pipeTransform = obj.transform;
        }

        GameObject objPipe = pipeTransform.gameObject;
        
        if (objPipe == null)
        {
            Debug.Log(m_strPipeName + "  " + m_strClonePath);
        }

        // The lists are built from the first popped object only; every later pop passes the same
        // List instances.
        if (m_listLeftPos == null)
        {
            InitListPosData(objPipe);
        }

        ComponentData scriptData = objPipe.GetComponent<ComponentData>();
        if (scriptData == null) {
            // Searches one level further down: a child named after the pipe, else a child sharing
            // objPipe's own name.
            Transform nextTransform = objPipe.transform.FindChild(m_strPipeName);
            if (nextTransform == null)
            {
                nextTransform = objPipe.transform.FindChild( objPipe.transform.name);
            }
            scriptData = nextTransform.gameObject.GetComponent<ComponentData>();
            if (scriptData == null)
            {
                Debug.Log(m_strPipeName + " don't find");
            }
        }

        if (scriptData != null)
        {
            if (m_listMidPos == null)
            {
                Debug.Log(m_strPipeName + " list don't init");
            }
            // The main lists are handed over first, the second set only for NewComponent9, and
            // ResetPos is called after both.
            scriptData.InitPipe(m_listLeftPos, m_listMidPos, m_listRightPos);
            if (m_otherLeftPos != null)
            {
                scriptData.InitOtherPos(m_otherLeftPos, m_otherMidPos, m_otherRightPos);
            }    
                
            scriptData.ResetPos();
        }

        return obj;
    }

    /// <summary>
    /// Only forwards to the base.
    /// </summary>
    public void Clear()
    {
        base.Clear();
    }
}
