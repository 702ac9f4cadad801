using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 管道组件末端节点
/// </summary>
public class EndNode {
	/// <summary>
	/// The layer is stored together with the anchor the next component attaches to.
	/// </summary>
	public EndNode(int layer, Transform nextBeginObject){
		this.m_iLayer = layer;
		this.m_trsfrmNext = nextBeginObject;
	}

	public int m_iLayer;										// 当前管道层数
	public Transform m_trsfrmNext;							// 下一个依赖锚点, 为空时下一个组件将随机产生
}

/// <summary>
/// 每一层的管道子零件索引
/// </summary>
public class LayerPipeIndex {
     // 该层可用管道索引
    private List<int> m_listPipeId;
    /// <summary>
    /// The indices are kept in the order they were added, and duplicates are allowed.
    /// </summary>
    public LayerPipeIndex() {
        this.m_listPipeId = new List<int> ();
    }

    /// <summary>
    /// 追加可用索引
    /// </summary>
    /// <param name="pipeId">Pipe identifier.</param>
    public void Add(int pipeId) {
        this.m_listPipeId.Add (pipeId);
    }

    /// <summary>
    /// 获取当前层的可用索引列表
    /// </summary>
    /// <returns>The pipe identifier list.</returns>
    public int[] GetPipeIdList() {
        // This returns a copy, so callers cannot change the stored list.
        return this.m_listPipeId.ToArray ();
    }
}
