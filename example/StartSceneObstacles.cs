using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>Scene 2's ObstaclePooler prefabs: 29 obstacles, the brick, the fly bricks and 5 pickups.</summary>
    public static partial class StartScene
    {
        static void Obstacles(ObstaclePooler pool, Transform prefabs)
        {
            pool.types_obstacles = 29;
            pool.num_each_obs = 2;
            pool.types_powers = 5;
            pool.num_each_power = 2;

            // Types 0-2: one barrier, placed in a lane (A low, B high, C full).
            pool.barrierA = Single("BarrierA", "obs_left", prefabs, 'A');
            pool.barrierB = Single("BarrierB", "obs_right", prefabs, 'B');
            pool.barrierC = Single("BarrierC", "danger", prefabs, 'C');
            // Types 3-20: barriers over two or three lanes, placed at the centre.
            pool.barA_lc = Combo("BarrierA_LC", prefabs, "AA-");
            pool.barA_cr = Combo("BarrierA_CR", prefabs, "-AA");
            pool.barA_lr = Combo("BarrierA_LR", prefabs, "A-A");
            pool.barB_lc = Combo("BarrierB_LC", prefabs, "BB-");
            pool.barB_cr = Combo("BarrierB_CR", prefabs, "-BB");
            pool.barB_lr = Combo("BarrierB_LR", prefabs, "B-B");
            pool.barC_lc = Combo("BarrierC_LC", prefabs, "CC-");
            pool.barC_cr = Combo("BarrierC_CR", prefabs, "-CC");
            pool.barC_lr = Combo("BarrierC_LR", prefabs, "C-C");
            pool.barABA = Combo("BarrierABA", prefabs, "ABA");
            pool.barBAB = Combo("BarrierBAB", prefabs, "BAB");
            pool.barA_all = Combo("BarrierA_All", prefabs, "AAA");
            pool.barB_all = Combo("BarrierB_All", prefabs, "BBB");
            pool.barC_all = Combo("BarrierC_All", prefabs, "CCC");
            pool.barACA = Combo("BarrierACA", prefabs, "ACA");
            pool.barBCB = Combo("BarrierBCB", prefabs, "BCB");
            pool.barCAC = Combo("BarrierCAC", prefabs, "CAC");
            pool.barCBC = Combo("BarrierCBC", prefabs, "CBC");
            // Types 21-26: the market's boxes and stalls (21 and 22 in a lane, the rest centred).
            pool.box_up = Single("BoxUp", "obs_left", prefabs, 'A');
            pool.box_stack = Single("BoxStack", "obs_right", prefabs, 'C');
            pool.stall_cr = Combo("Stall_CR", prefabs, "-CC");
            pool.stall_lc = Combo("Stall_LC", prefabs, "CC-");
            pool.box_lc = Combo("Box_LC", prefabs, "AA-");
            pool.box_cr = Combo("Box_CR", prefabs, "-AA");
            // Types 27-28: the field's vehicles.
            pool.jeep = Vehicle("Jeep", prefabs, new Vector3(2.5f, 2f, 4f));
            pool.auto = Vehicle("Auto", prefabs, new Vector3(2f, 1.8f, 3f));

            pool.brick = Pickup("Brick", "bricks", prefabs, 0.8f);
            pool.bricksflyprefab = FlyBricks(prefabs);
            pool.flyprefab = Pickup("FlyPower", "flypower", prefabs, 1f);
            pool.heartprefab = Pickup("HeartPower", "heartpower", prefabs, 1f);
            pool.shieldprefab = Pickup("ShieldPower", "shieldpower", prefabs, 1f);
            pool.samosaprefab = Pickup("SamosaPower", "samosapower", prefabs, 1f);
            pool.burgerprefab = Pickup("BurgerPower", "burgerpower", prefabs, 1f);
        }

        /// <summary>A barrier's box by kind: A low (jump it), B high (slide under), C full.</summary>
        static void Barrier(GameObject go, char kind)
        {
            Vector3 size = kind == 'A' ? new Vector3(2.5f, 1f, 0.5f) : kind == 'B' ? new Vector3(2.5f, 1.5f, 0.5f) : new Vector3(2.5f, 2.5f, 0.5f);
            float bottom = kind == 'B' ? 1f : 0f;
            Example.Build.Box(go, size, true, new Vector3(0f, bottom + size.y / 2f, 0f));
            go.AddComponent<MeshFilter>().sharedMesh = Example.Build.Cube(go.name);
            go.AddComponent<MeshRenderer>();
        }

        static GameObject Single(string name, string tag, Transform prefabs, char kind)
        {
            GameObject go = Example.Build.Obj(name, prefabs, Vector3.zero, tag);
            Barrier(go, kind);
            return go;
        }

        /// <summary>A centred obstacle (tag combo_obs) with one barrier child per lane that the pattern fills (left, centre, right).</summary>
        static GameObject Combo(string name, Transform prefabs, string lanes)
        {
            GameObject go = Example.Build.Obj(name, prefabs, Vector3.zero, "combo_obs");
            for (int i = 0; i < 3; i++)
            {
                if (lanes[i] != '-')
                {
                    Barrier(Example.Build.Obj(name + "_" + i, go.transform, new Vector3((i - 1) * Lane, 0f, 0f), "combo_obs"), lanes[i]);
                }
            }
            return go;
        }

        static GameObject Vehicle(string name, Transform prefabs, Vector3 size)
        {
            GameObject go = Example.Build.Obj(name, prefabs, Vector3.zero, "danger");
            Example.Build.Box(go, size, true, new Vector3(0f, size.y / 2f, 0f));
            go.AddComponent<MeshFilter>().sharedMesh = Example.Build.Cube(name);
            go.AddComponent<MeshRenderer>();
            return go;
        }

        static GameObject Pickup(string name, string tag, Transform prefabs, float size)
        {
            return Example.Build.Block(name, prefabs, Vector3.zero, Vector3.one * size, tag, true);
        }

        /// <summary>
        /// The bricks that come while flying: a body (no gravity; ObstaclePooler gives it its
        /// speed) with three lanes of six bricks at the flying height, ahead of the runner.
        /// </summary>
        static GameObject FlyBricks(Transform prefabs)
        {
            GameObject go = Example.Build.Obj("FlyBricks", prefabs, new Vector3(0f, 16f, 40f));
            go.AddComponent<Rigidbody>().useGravity = false;
            FlyBricks fly = go.AddComponent<FlyBricks>();
            fly.bricks = new List<GameObject>();
            for (int lane = -1; lane <= 1; lane++)
            {
                for (int i = 0; i < 6; i++)
                {
                    fly.bricks.Add(Example.Build.Block("FlyBrick", go.transform, new Vector3(lane * Lane, 0f, i * 2f), Vector3.one * 0.8f, "bricks", true));
                }
            }
            return go;
        }
    }
}
