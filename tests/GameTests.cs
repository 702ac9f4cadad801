/*
 * Xunit tests that pin down the pipe pieces, the pool, the room timer, the layer id list and the
 * logging. Each prefab is built in code with vertex i at (i, 2i, -i), so an expected V(n) names
 * the exact vertex that a guide point came from. The tests pass a prefab to Pipe directly or
 * register it under a Resources path, then read the ComponentData of the popped instance. They
 * share Time.time, GameMgr.Instance, the CalculateTime singleton and Resources, so they run one at
 * a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// Time.time, GameMgr.Instance, the CalculateTime singleton and Resources are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

    /// <summary>
    /// An object with a MeshFilter of count vertices, vertex i at (i, 2i, -i)
    /// </summary>
    static GameObject MakeMesh(string name, int count) {
        Vector3[] arrVert = new Vector3[count];
        for (int i = 0; i < count; i++) {
            arrVert[i] = V(i);
        }
        GameObject obj = new GameObject(name);
        Mesh mesh = new Mesh();
        mesh.vertices = arrVert;
        obj.AddComponent<MeshFilter>().sharedMesh = mesh;
        return obj;
    }

    /// <summary>
    /// A prefab with its mesh and its ComponentData on the root
    /// </summary>
    static GameObject MakePiece(string name, int count) {
        GameObject obj = MakeMesh(name, count);
        obj.AddComponent<ComponentData>();
        return obj;
    }

    static ComponentData PopData(string name, int count) {
        // The prefab is passed in directly, so nothing goes into Resources; name serves as both
        // the object's name and the last part of the path.
        return new Pipe("Pipe/" + name, MakePiece(name, count)).Pop().GetComponent<ComponentData>();
    }

    static Vector3 V(int i) {
        return new Vector3(i, 2 * i, -i);
    }

    static void AssertPoint(float x, float y, float z, Vector3 pos) {
        Assert.Equal(x, pos.x);
        Assert.Equal(y, pos.y);
        // Only z is compared with a tolerance, because expected values such as -3 - 3.98 * 4 need
        // not come out exactly in float arithmetic.
        Assert.Equal(z, pos.z, 0.001f);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsOverRooms() {
        CalculateTime calc = CalculateTime.GetInstance();
        GameMgr.Instance.m_euGameState = EU_GAME_STATE.enum_game_state_running;
        Time.time = 100f;
        calc.ResetBeginTime();
        // 65.9 s after the reset: the expected "01:05" and 65 show that the fraction of a second
        // is dropped.
        Time.time = 165.9f;
        calc.UpdateTime();
        Assert.Equal("01:05", calc.ShowTime());
        Assert.Equal(65, calc.GetSlideTime());

        GameMgr.Instance.m_euGameState = EU_GAME_STATE.enum_game_state_ready;
        // In the ready state the clock jumps to 300, but the shown time must stay "01:05".
        Time.time = 300f;
        calc.UpdateTime();
        Assert.Equal("01:05", calc.ShowTime());

        GameMgr.Instance.m_euGameState = EU_GAME_STATE.enum_game_state_running;
        calc.EndCurSlideTime();
        calc.ResetBeginTime();
        // 688.5 s have passed since the reset at 300; the expected 12:34 counts the first room's
        // time on top of that.
        Time.time = 988.5f;
        calc.UpdateTime();
        Assert.Equal("12:34", calc.ShowTime());
    }

    [Fact]
    public void PipeByPathStepsGuidePointsDownZ() {
        Resources.Add("Pipe/NewComponent0", MakePiece("NewComponent0", 19));
        ComponentData data = new Pipe("Pipe/NewComponent0").Pop().GetComponent<ComponentData>();
        // Vertex 3 at z -3 and vertex 18 at z -18
        Assert.Equal(3, data.m_listLeftPos.Count);
        for (int i = 0; i < 3; i++) {
            // For i = 0 the expected z is -6.98 and for i = 2 it is -14.94; x matches vertices 3,
            // 5 and 7, and y is twice x.
            float z = -3f - 3.98f * (i + 1);
            AssertPoint(3f, 6f, z, data.m_listLeftPos[i]);
            AssertPoint(5f, 10f, z, data.m_listMidPos[i]);
            AssertPoint(7f, 14f, z, data.m_listRightPos[i]);
        }
        Assert.Equal(0, data.m_iCurIndex);
        Assert.Equal(data.m_listMidPos[0], data.m_vecCurPos);
    }

    [Fact]
    public void ForkFromPrefabHandsOnBothSets() {
        GameObject prefab = new GameObject("NewComponent9");
        // The mesh piece hangs under a bare root of the same name, which is the prefab layout of
        // case 2 in the example.
        MakePiece("NewComponent9", 1332).transform.parent = prefab.transform;
        GameObject obj = new Pipe("Pipe/NewComponent9", prefab).Pop();
        ComponentData data = obj.transform.FindChild("NewComponent9").gameObject.GetComponent<ComponentData>();
        List<Vector3>[] arrList = { data.m_listLeftPos, data.m_listMidPos, data.m_listRightPos,
            data.m_otherLeftPos, data.m_otherMidPos, data.m_otherRightPos };
        foreach (List<Vector3> list in arrList) {
            Assert.Equal(61, list.Count);
        }
        // Besides the counts, the test fixes where the other set starts and ends: the other left
        // line starts at vertex 11 and the other right line ends at vertex 482.
        Assert.Equal(V(11), data.m_otherLeftPos[0]);
        Assert.Equal(V(482), data.m_otherRightPos[60]);
    }

    [Fact]
    public void PoolHandsPushedPieceBack() {
        Pipe pipe = new Pipe("Pipe/NewComponent0", MakePiece("NewComponent0", 19));
        GameObject first = pipe.Pop();
        pipe.Push(first);
        Assert.False(first.activeSelf);
        Assert.Same(first, pipe.Pop());
        Assert.True(first.activeSelf);

        // The pool is empty again, so this Pop makes a new copy; CopyTo uses MemberwiseClone, so
        // both copies hold the same List objects.
        GameObject second = pipe.Pop();
        Assert.NotSame(first, second);
        Assert.Same(first.GetComponent<ComponentData>().m_listMidPos, second.GetComponent<ComponentData>().m_listMidPos);

        pipe.Push(second);
        pipe.Clear();
        // Clear destroyed the parked second instance, so this Pop has to make a new one.
        Assert.NotSame(second, pipe.Pop());
    }

    [Fact]
    public void StartPointComesBackAsItIs() {
        Resources.Add("Pipe/ComponentStartPoint", MakePiece("ComponentStartPoint", 19));
        GameObject obj = new Pipe("Pipe/ComponentStartPoint").Pop();
        Assert.Equal("ComponentStartPoint(Clone)", obj.name);
        // The start point keeps null lists even though its mesh has 19 vertices.
        Assert.Null(obj.GetComponent<ComponentData>().m_listMidPos);
    }

    [Fact]
    public void LayerKeepsIdsInOrderAndHandsOutACopy() {
        LayerPipeIndex layer = new LayerPipeIndex();
        layer.Add(4);
        layer.Add(1);
        layer.Add(4);
        int[] arrId = layer.GetPipeIdList();
        Assert.Equal(new int[] { 4, 1, 4 }, arrId);
        // Writing to the returned array must not change the layer, so each call hands out a
        // separate array.
        arrId[0] = 9;
        Assert.Equal(new int[] { 4, 1, 4 }, layer.GetPipeIdList());
    }

    [Fact]
    public void BlockLayoutsReadTheirVertices() {
        ComponentData two = PopData("NewComponent2", 651);
        Assert.Equal(V(251), two.m_listRightPos[0]);
        Assert.Equal(V(411), two.m_listMidPos[0]);
        Assert.Equal(V(650), two.m_listLeftPos[79]);

        ComponentData seven = PopData("NewComponent7", 651);
        Assert.Equal(V(251), seven.m_listLeftPos[0]);
        Assert.Equal(V(650), seven.m_listRightPos[79]);

        ComponentData eighteen = PopData("NewComponent18", 651);
        Assert.Equal(80, eighteen.m_listLeftPos.Count);
        Assert.Equal(80, eighteen.m_listRightPos.Count);
        Assert.Equal(V(329), eighteen.m_listLeftPos[0]);
        // NewComponent18's left line runs backwards, from vertex 329 down to vertex 3.
        Assert.Equal(V(3), eighteen.m_listLeftPos[79]);

        ComponentData ten = PopData("NewComponent10", 774);
        Assert.Equal(80, ten.m_listLeftPos.Count);
        Assert.Equal(80, ten.m_listMidPos.Count);
        Assert.Equal(V(617), ten.m_listRightPos[40]);
        Assert.Equal(V(454), ten.m_listRightPos[79]);
    }

    [Fact]
    public void SteppedLayoutsStopAndEndWhereTheirPieceDoes() {
        // Vertex 14 at z -14: two steps, where vertex 18's z would give three
        Assert.Equal(2, PopData("NewComponent16", 19).m_listMidPos.Count);

        ComponentData twentyThree = PopData("NewComponent23", 19);
        Assert.Equal(3, twentyThree.m_listLeftPos.Count);
        AssertPoint(3f, -15f, -161f, twentyThree.m_listLeftPos[2]);
        AssertPoint(5f, -15f, -161f, twentyThree.m_listMidPos[2]);
        AssertPoint(7f, -15f, -161f, twentyThree.m_listRightPos[2]);

        // Only 9 vertices, yet 11 mid points are expected, so the point count is not bounded by
        // the vertex count.
        ComponentData twentyTwo = PopData("NewComponent22", 9);
        Assert.Equal(11, twentyTwo.m_listMidPos.Count);
        // Past i = 5 z keeps rising by 32.6 from vertex 8's -8
        AssertPoint(40f, 16f, 187.6f, twentyTwo.m_listMidPos[6]);
    }

    [Fact]
    public void ShortMeshAndMissingPrefabAreLogged() {
        StringWriter log = new StringWriter();
        TextWriter oldOut = Console.Out;
        // Debug.Log writes to Console, so swapping Console.Out catches the log; the finally block
        // puts the old writer back even when an assert fails.
        Console.SetOut(log);
        try {
            // 650 vertices, where the block layouts above use 651: the piece still pops, but with
            // an empty left line and its name logged.
            GameObject obj = new Pipe("Pipe/NewComponent1", MakePiece("NewComponent1", 650)).Pop();
            Assert.NotNull(obj);
            Assert.Empty(obj.GetComponent<ComponentData>().m_listLeftPos);
            // No prefab was ever registered under this path, so Load yields null, Pop returns null
            // and "pipe is null" is logged.
            Assert.Null(new Pipe("Pipe/NewComponent404").Pop());
        } finally {
            Console.SetOut(oldOut);
        }
        // The whole log is compared, so these two lines must come in this order with nothing else
        // written.
        Assert.Equal("NewComponent1" + Environment.NewLine + "pipe is null" + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void ComponentDataOneLevelDeeperIsFilled() {
        GameObject prefab = new GameObject("NewComponent0");
        GameObject child = MakeMesh("NewComponent0", 19);
        child.transform.parent = prefab.transform;
        // The ComponentData sits one level below the mesh object, on a grandchild that carries the
        // same name.
        GameObject grandchild = new GameObject("NewComponent0");
        grandchild.AddComponent<ComponentData>();
        grandchild.transform.parent = child.transform;

        GameObject obj = new Pipe("Pipe/NewComponent0", prefab).Pop();
        Transform deeper = obj.transform.FindChild("NewComponent0").FindChild("NewComponent0");
        Assert.Equal(3, deeper.gameObject.GetComponent<ComponentData>().m_listMidPos.Count);
    }
}
