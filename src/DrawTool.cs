/*
 * Static helpers that build flat ground shapes as local-space vertex lists. A filled mesh is used
 * for sectors, circles and rectangles, and a LineRenderer for a ring. Each shape is placed at the
 * player's position, raised 0.1 units. CreateMesh and CreateLine only build their object while the
 * cached static go or line is null. Later calls return the existing object and ignore the new
 * vertices, so that field must be cleared before another shape can appear.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawTool : MonoBehaviour
{
    public static GameObject go;
    public static GameObject line;
    public static MeshFilter mf;
    public static MeshRenderer mr;
    public static Shader shader;
    public static GameObject CreateMesh(List<Vector3> vertices, int color)
    {
        Mesh m = new Mesh();
        int[] triangles;
        // Fan triangulation around vertex 0: n vertices give n-2 triangles. For example, the
        // rectangle's 6 vertices give (0,1,2), (0,2,3), (0,3,4) and (0,4,5).
        int count = vertices.Count - 2;
        triangles = new int[3 * count];
        for (int i = 0; i < count; i++)
        {
            triangles[3 * i] = 0;
            triangles[3 * i + 1] = i + 1;
            triangles[3 * i + 2] = i + 2;
        }
        if (go == null)
        {
            go = new GameObject("mesh");
            // Copying the player's rotation makes the shape's local +z line up with the player's
            // facing.
            go.transform.rotation = PlayerCharacer.Instance.transform.rotation;
            go.transform.position = PlayerCharacer.Instance.transform.position + new Vector3(0, 0.1f, 0);
            mf = go.AddComponent<MeshFilter>();
            mr = go.AddComponent<MeshRenderer>();
            shader = Shader.Find("Unlit/Color");
            m.vertices = vertices.ToArray();
            m.triangles = triangles;
            mf.mesh = m;
            mr.material.shader = shader;
            // Only 0 (red) and 1 (blue) set a color; any other value keeps the material's default
            // color.
            switch (color)
            {
                case 0:
                    mr.material.color = Color.red;
                    break;
                case 1:
                    mr.material.color = Color.blue;
                    break;
            }
        }
        return go;
    }

    public static GameObject CreateLine(List<Vector3> vertices) // 生成线函数
    {
        if (line == null)
        {
            line = new GameObject("line"); //生成线模型
                                           //然后设置坐标
            line.transform.position = PlayerCharacer.Instance.transform.position + new Vector3(0, 0.1f, 0);
            LineRenderer lr = line.GetComponent<LineRenderer>(); //组件中挂线组件
            if (lr == null)
            {
                lr = line.AddComponent<LineRenderer>();
            }
            // Positions are read in the line object's local space, so they are offsets from the
            // player position set above.
            lr.useWorldSpace = false; //不使用世界坐标
            lr.startWidth = 0.1f; // 起始挂线宽度
            lr.endWidth = 0.1f;// 末尾挂线宽度
            lr.positionCount = vertices.Count;
            for (int i = 0; i < vertices.Count; i++)
            {
                lr.SetPosition(i, vertices[i]);
            }
        }

        return line;
    }

    public static void DrawSector(float angle, float radius, int color)
    {
        // The sector is a hub at the origin plus count+1 rim points from -angle/2 to +angle/2. For
        // example, angle 60 gives per 0.6, so i=1 sits at -30° and i=101 at +30°.
        int count = 100; //扇形的片数
        float per = angle / count; //每片的度数
        List<Vector3> pos = new List<Vector3>();
        pos.Add(Vector3.zero);
        for (int i = 1; i < count + 2; i++)
        {
            Vector3 v = Quaternion.Euler(0, -angle / 2 + per * (i - 1), 0) * Vector3.forward * radius;
            pos.Add(v);
        }
        CreateMesh(pos, color);
    }

    public static void DrawCircle(float radius, int color)
    {
        int count = 300; //扇形的片数
        float per = 360f / count; //每片的度数
        List<Vector3> pos = new List<Vector3>();
        // Gives 301 rim points with no hub, the first and last both at 0°. The fan then spreads
        // from rim point 0, which still fills the convex polygon.
        for (int i = 0; i <= count; i++)
        {
            Vector3 v = Quaternion.Euler(0, per * i, 0) * Vector3.forward * radius;
            pos.Add(v);
        }
        CreateMesh(pos, color);
    }

    public static void DrawRectAngle(float longth, float width, int color)
    {
        List<Vector3> pos = new List<Vector3>();
        // The hub sits at the middle of the near edge. The rectangle spans width across x and
        // extends longth forward along z.
        pos.Add(Vector3.zero);
        pos.Add(new Vector3(-width / 2, 0, 0));
        pos.Add(new Vector3(-width / 2, 0, longth));
        pos.Add(new Vector3(0, 0, longth));
        pos.Add(new Vector3(width / 2, 0, longth));
        pos.Add(new Vector3(width / 2, 0, 0));
        CreateMesh(pos, color);
    }

    public static void DrawRing(Transform t, float radius)
    {
        List<Vector3> pos = new List<Vector3>();
        int count = 300;
        float per = 360f / count;
        for (int i = 0; i <= count; i++)
        { 
            // Rotates t.forward about the world Y axis. The extra 0.1 adds to the line object's
            // own 0.1 lift.
            Vector3 v = Quaternion.Euler(0, per * i, 0) * t.forward * radius + new Vector3(0,0.1f,0);
            pos.Add(v);
        }
        CreateLine(pos);
    }
}
