using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Guide points of one pipe piece, handed on by Pipe.Pop. The lists are shared by every instance
/// of the same pipe.
/// </summary>
public class ComponentData : MonoBehaviour {

    /// <summary>
    /// 管体左中右三条线
    /// </summary>
    public List<Vector3> m_listLeftPos;
    public List<Vector3> m_listMidPos;
    public List<Vector3> m_listRightPos;

    /// <summary>
    /// 分叉管体另外三条线
    /// </summary>
    public List<Vector3> m_otherLeftPos;
    public List<Vector3> m_otherMidPos;
    public List<Vector3> m_otherRightPos;

    /// <summary>
    /// 当前点在中线上的索引
    /// </summary>
    public int m_iCurIndex;

    /// <summary>
    /// 当前点
    /// </summary>
    public Vector3 m_vecCurPos;

    public void InitPipe(List<Vector3> left, List<Vector3> mid, List<Vector3> right) {
        m_listLeftPos = left;
        m_listMidPos = mid;
        m_listRightPos = right;
    }

    public void InitOtherPos(List<Vector3> left, List<Vector3> mid, List<Vector3> right) {
        m_otherLeftPos = left;
        m_otherMidPos = mid;
        m_otherRightPos = right;
    }

    /// <summary>
    /// Puts the current point back at the start of the main path. Empty lists leave it as it is.
    /// </summary>
    public void ResetPos() {
        m_iCurIndex = 0;
        if (m_listMidPos.Count > 0) {
            m_vecCurPos = m_listMidPos[0];
        }
    }
}
