/*
 * Main stands in for the engine and drives the game's classes through six numbered scenarios,
 * printing what each one yields. It builds prefabs in code, either registering them with Resources
 * or handing them straight to a Pipe, and reads the ComponentData of the popped instances. It then
 * exercises the pool, the start point, the room timer and the layer list. Main moves Time.time and
 * GameMgr.Instance's state by hand, so the order of the steps is the order the game would see them
 * in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays the engine's part: makes the prefabs as the editor would, places them under their
/// Resources paths, advances the clock and calls the game's classes.
/// </summary>
class Program {

    /// <summary>
    /// A GameObject with a MeshFilter of the given vertices and a ComponentData
    /// </summary>
    static GameObject MakePiece(string name, Vector3[] arrVert) {
        // Both components go on the one returned object; case 2 parents that object under a bare
        // object of the same name, so there the mesh sits on a child.
        GameObject obj = new GameObject(name);
        Mesh mesh = new Mesh();
        mesh.vertices = arrVert;
        obj.AddComponent<MeshFilter>().sharedMesh = mesh;
        obj.AddComponent<ComponentData>();
        return obj;
    }

    static string Join(List<Vector3> list) {
        // string.Join calls each point's ToString, so every point prints as (x, y, z) with
        // invariant-culture numbers.
        return string.Join(" ", list);
    }

    static void Main() {
        // 1. A pipe by path, its mesh on the root
        Vector3[] arrVert = new Vector3[19];
        // Only vertices 3, 5, 7 and 18 are set; every other slot of the 19 stays at (0, 0, 0).
        arrVert[3] = new Vector3(-1f, 0f, 0f);
        arrVert[5] = new Vector3(0f, 1f, 0f);
        arrVert[7] = new Vector3(1f, 0f, 0f);
        arrVert[18] = new Vector3(0f, 0f, -10f);
        // The prefab must be registered before the Pipe is built from its path; Resources.Load
        // returns null for a path that was never added.
        Resources.Add("Pipe/NewComponent0", MakePiece("NewComponent0", arrVert));
        Pipe pipe = new Pipe("Pipe/NewComponent0");
        GameObject first = pipe.Pop();
        ComponentData data = first.GetComponent<ComponentData>();
        Console.WriteLine("1. " + first.name + " left: " + Join(data.m_listLeftPos));
        Console.WriteLine("   mid: " + Join(data.m_listMidPos));
        Console.WriteLine("   right: " + Join(data.m_listRightPos));
        Console.WriteLine("   current point: " + data.m_vecCurPos);

        // 2. A pipe from a prefab, its mesh on the child named after the pipe
        Vector3[] arrForkVert = new Vector3[1332];
        // Vertex i is (i, 0, -i), so z falls by one per index across all 1332 vertices.
        for (int i = 0; i < arrForkVert.Length; i++) {
            arrForkVert[i] = new Vector3(i, 0f, -i);
        }
        GameObject fork = new GameObject("NewComponent9");
        // Instantiate copies children under their own names and renames only the root to
        // "NewComponent9(Clone)", so FindChild below still finds the piece.
        MakePiece("NewComponent9", arrForkVert).transform.parent = fork.transform;
        GameObject forkPiece = new Pipe("Pipe/NewComponent9", fork).Pop();
        ComponentData forkData = forkPiece.transform.FindChild("NewComponent9").gameObject.GetComponent<ComponentData>();
        Console.WriteLine("2. " + forkPiece.name + " main lists: " + forkData.m_listLeftPos.Count + " " + forkData.m_listMidPos.Count + " " + forkData.m_listRightPos.Count
            + ", other lists: " + forkData.m_otherLeftPos.Count + " " + forkData.m_otherMidPos.Count + " " + forkData.m_otherRightPos.Count);

        // 3. The pool
        pipe.Push(first);
        Console.WriteLine("3. pushed, active: " + first.activeSelf);
        GameObject again = pipe.Pop();
        // == compares references here, because Object defines no equality operator.
        Console.WriteLine("   popped again, same instance: " + (again == first) + ", active: " + again.activeSelf);
        pipe.Clear();

        // 4. The start point
        Resources.Add("Pipe/ComponentStartPoint", new GameObject("ComponentStartPoint"));
        GameObject start = new Pipe("Pipe/ComponentStartPoint").Pop();
        Console.WriteLine("4. start point: " + start.name + ", active: " + start.activeSelf);

        // 5. The timer, one frame every 0.5 s
        CalculateTime calc = CalculateTime.GetInstance();
        // The state is set to running before the clock is reset, so that the 135 steps below are
        // counted.
        GameMgr.Instance.m_euGameState = EU_GAME_STATE.enum_game_state_running;
        calc.ResetBeginTime();
        // 135 half-second steps move the clock on by 67.5 s.
        for (int i = 0; i < 135; i++) {
            Time.time += 0.5f;
            calc.UpdateTime();
        }
        Console.WriteLine("5. first room: " + calc.ShowTime() + " (" + calc.GetSlideTime() + " s)");
        calc.EndCurSlideTime();
        calc.ResetBeginTime();
        // EndCurSlideTime and ResetBeginTime close the first room, and 1200 half-second steps then
        // add 600 s in the second.
        for (int i = 0; i < 1200; i++) {
            Time.time += 0.5f;
            calc.UpdateTime();
        }
        Console.WriteLine("   with the second room: " + calc.ShowTime() + " (" + calc.GetSlideTime() + " s)");
        GameMgr.Instance.m_euGameState = EU_GAME_STATE.enum_game_state_ready;
        // Here the state is ready and 30 s pass in a single UpdateTime call; the test expects
        // ShowTime not to change in this state.
        Time.time += 30f;
        calc.UpdateTime();
        Console.WriteLine("   not running, 30 s later: " + calc.ShowTime());

        // 6. Layers
        LayerPipeIndex layer = new LayerPipeIndex();
        layer.Add(0);
        layer.Add(2);
        // The duplicate 2 is added on purpose; the test shows that duplicates are kept in
        // insertion order.
        layer.Add(2);
        layer.Add(5);
        Console.WriteLine("6. layer pipe ids: " + string.Join(", ", layer.GetPipeIdList()));
        EndNode node = new EndNode(1, first.transform);
        Console.WriteLine("   end node: layer " + node.m_iLayer + ", next anchor " + node.m_trsfrmNext.name);
    }
}
