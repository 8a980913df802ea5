/*
 * Drives the scene through the same calls the host makes: each test rebuilds the scene, presses
 * buttons by sending messages to named objects, steps frames of 0.02 s, and checks the names,
 * poses and flags that result. Part, Near and SignedZ turn the scene tree into checkable values:
 * the single child of a spawn point, vector equality within 0.001, and a Z angle mapped to (-180,
 * 180]. Tests run one at a time because Engine.objects is one list for the whole process.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene is one for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CreatureTests
{
    // Starts as the host does: the scene is built, then one frame runs every Start.
    public CreatureTests()
    {
        // xUnit makes a new instance for each test; without this clear, the previous test's
        // objects would remain and Find could return them.
        Engine.Clear();
        Scene.Build();
        Engine.Step(1);
    }

    /// <summary>
    /// Find only sees active objects, so a press on a hidden object throws NullReferenceException.
    /// </summary>
    static void Press(string objectName, string method) => GameObject.Find(objectName).SendMessage(method);

    static AnimalController Bixo => GameObject.Find("Bixo").GetComponent<AnimalController>();

    // The one part a spawn point holds; fails where the old part was left beside the new one.
    static GameObject Part(GameObject spawn) => spawn.transform.Cast<Transform>().Single().gameObject;

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 0.001f);
        Assert.Equal(expected.y, actual.y, 0.001f);
        Assert.Equal(expected.z, actual.z, 0.001f);
    }

    /// <summary>
    /// Maps eulerAngles' [0, 360) range to a signed angle: 322 becomes -38, while 10 stays 10.
    /// </summary>
    static float SignedZ(GameObject spawn)
    {
        float z = spawn.transform.rotation.eulerAngles.z;
        return z > 180 ? z - 360 : z;
    }

    [Fact]
    public void StartFabricAssemblesIndexOneOfEachPartOnItsSpawnPoint()
    {
        Press("Creation", "StartFabric");

        AnimalController bixo = Bixo;
        Assert.Equal("Corpo1(Clone)", Part(bixo.spawnCorpo).name);
        foreach (GameObject spawn in new[] { bixo.spawn1, bixo.spawn2, bixo.spawn3, bixo.spawn4 })
        {
            Assert.Equal("Pata1(Clone)", Part(spawn).name);
            Near(spawn.transform.position - new Vector3(0, bixo.patas[1].bodyHeigh, 0), Part(spawn).transform.position);
        }
        Assert.Equal("Cabeca1(Clone)", Part(bixo.spawnCabeca).name);
        // With patas[1].bodyHeigh of 1.0 from Scene.Build, Bixo is expected to stand at y = 1.75.
        Assert.Equal(2 * bixo.patas[1].bodyHeigh - 0.25f, bixo.Bixo.transform.position.y, 0.001f);
        Assert.Equal(322, bixo.spawnRabo.transform.rotation.eulerAngles.z, 0.001f);
        GameObject tail = Part(bixo.spawnRabo);
        Assert.Equal("Rabo1(Clone)", tail.name);
        // An angle of 322 degrees is a tilt of -38 about Z; turning the tail's local offset (0,
        // -size, 0) by it gives (-size sin 38°, -size cos 38°, 0), about (-0.246, -0.315, 0) for
        // size 0.4.
        float size = bixo.rabos[1].tailSize, tilt = 38 * MathF.PI / 180;
        Near(new Vector3(-size * MathF.Sin(tilt), -size * MathF.Cos(tilt), 0), tail.transform.position - bixo.spawnRabo.transform.position);
    }

    [Fact]
    public void EachSwapReplacesItsPartWithTheNextEntry()
    {
        Press("Creation", "StartFabric");
        AnimalController bixo = Bixo;
        Vector3 BodyAt() => bixo.spawnCorpo.transform.position;

        Press("Bixo", "trocarCorpoDir");
        Body body = bixo.corpos[2];
        Assert.Equal("Corpo2(Clone)", Part(bixo.spawnCorpo).name);
        // StartFabric leaves index 1 in place, so one press moves to entry 2, and the spawn points
        // are checked against Body 2's offsets, mirrored in x and z for spawn4.
        Near(BodyAt() + new Vector3(body.patasSPx, body.patasSPy, body.patasSPz), bixo.spawn1.transform.position);
        Near(BodyAt() + new Vector3(-body.patasSPx, body.patasSPy, -body.patasSPz), bixo.spawn4.transform.position);
        Near(BodyAt() + new Vector3(body.cabecaSPx, body.cabecaSPy, 0), bixo.spawnCabeca.transform.position);
        Near(BodyAt() + new Vector3(body.raboSPx, body.raboSPy, 0), bixo.spawnRabo.transform.position);

        Press("Bixo", "trocarPataDir");
        Assert.All(new[] { bixo.spawn1, bixo.spawn2, bixo.spawn3, bixo.spawn4 }, spawn => Assert.Equal("Pata2(Clone)", Part(spawn).name));
        Assert.Equal(2 * bixo.patas[2].bodyHeigh - 0.25f, bixo.Bixo.transform.position.y, 0.001f);

        Press("Bixo", "trocaCabeca");
        GameObject head = Part(bixo.spawnCabeca);
        Assert.Equal("Cabeca2(Clone)", head.name);
        Near(bixo.spawnCabeca.transform.position + new Vector3(0, bixo.cabecas[2].Yoffset, 0), head.transform.position);

        Press("Bixo", "trocaRabo");
        GameObject tail = Part(bixo.spawnRabo);
        Assert.Equal("Rabo2(Clone)", tail.name);
        // Checked in local coordinates, so the spawn point's own tilt drops out.
        Near(new Vector3(0, -bixo.rabos[2].tailSize, 0), tail.transform.localPosition);
    }

    [Fact]
    public void CreateAnimalReleasesAnActiveCopyWithItsOwnParts()
    {
        Press("Creation", "StartFabric");
        Vector3 bixoAt = Bixo.transform.position;

        Press("Bixo", "CreateAnimal");
        GameObject copy = GameObject.Find("Bixo(Clone)");
        // For index-1 legs this is (0, 1.75, 0): the copy stands at the origin, not beside Bixo.
        Near(new Vector3(0, 2 * Bixo.patas[1].bodyHeigh - 0.25f, 0), copy.transform.position);
        // The copy was made outside a frame, so its Start first runs in this step, before its
        // flags are read.
        Engine.Step(1);

        Assert.Contains(copy, GameObject.Find("Fauna").GetComponent<FaunaController>().activeAnimals);
        Assert.True(copy.activeSelf);
        AnimalController own = copy.GetComponent<AnimalController>();
        Assert.True(own.actv);
        Assert.Same(copy, own.Bixo);
        Assert.Same(copy.transform, own.spawn1.transform.parent);
        Assert.Equal("Pata1(Clone)", Part(own.spawn1).name);
        // Bixo itself stays inactive as a creature and keeps both its place and its parts.
        Assert.False(Bixo.actv);
        Assert.Equal(bixoAt, Bixo.transform.position);
        Assert.Equal("Pata1(Clone)", Part(Bixo.spawn1).name);
    }

    [Fact]
    public void ReleasedCopyWandersWhileBixoStays()
    {
        Press("Creation", "StartFabric");
        Press("Bixo", "CreateAnimal");
        Transform copy = GameObject.Find("Bixo(Clone)").transform;
        Vector3 copyAt = copy.position, bixoAt = Bixo.transform.position;

        // This is 60 s of game time; the copy need only have moved or turned, while Bixo must have
        // done neither.
        Engine.Step(3000);

        Assert.True(!copy.position.Equals(copyAt) || copy.rotation.eulerAngles.y != 0);
        Assert.Equal(bixoAt, Bixo.transform.position);
        Assert.Equal(0, Bixo.transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void FloraGrowsAPlantAfterFiveSecondsThenOneEveryFour()
    {
        Transform flora = GameObject.Find("Flora").transform;
        // 240 frames are 4.8 s, so nothing has grown yet; 20 more reach 5.2 s and the first plant.
        // The second plant is checked between 8.8 s and 9.2 s, four seconds later.
        Engine.Step(240);
        Assert.Empty(flora);
        Engine.Step(20);
        Assert.Single(flora);
        Engine.Step(180);
        Assert.Single(flora);
        Engine.Step(20);
        Assert.Equal(2, flora.Cast<Transform>().Count());

        foreach (Transform plant in flora)
        {
            // An unknown name yields NaN, which equals no height, so any other child of Flora
            // fails the test.
            float height = plant.gameObject.name switch { "Grama(Clone)" => 0.4f, "Mushroom(Clone)" => 0.47f, "Arvore(Clone)" => 2.43f, _ => float.NaN };
            Assert.Equal(height, plant.position.y);
            Assert.InRange(plant.position.x, -50, 50);
            Assert.InRange(plant.position.z, -50, 50);
        }
    }

    [Fact]
    public void ToggleMenusShowsOneMenuAtATime()
    {
        MenusController menus = GameObject.Find("Menus").GetComponent<MenusController>();

        Press("Menus", "ToggleMenus");
        Assert.False(menus.STDmenu.activeSelf);
        Assert.True(menus.creationMenu.activeSelf);

        Press("Menus", "ToggleMenus");
        Assert.True(menus.STDmenu.activeSelf);
        Assert.False(menus.creationMenu.activeSelf);
    }

    [Fact]
    public void CameraPansLeftUntilItsBoundAndStopsWhenReleased()
    {
        Transform camera = GameObject.Find("MainCamera").transform;

        Press("CameraControl", "MoveCameraLeft_Start");
        // Ten frames move the camera to -5, which is 0.5 a frame, the cameraSpeed that Scene sets.
        Engine.Step(10);
        Assert.Equal(-5, camera.position.x);
        Press("CameraControl", "MoveCameraLeft_Stop");
        Engine.Step(10);
        Assert.Equal(-5, camera.position.x);

        Press("CameraControl", "MoveCameraLeft_Start");
        // Unbounded, 200 more frames would reach -105; the camera must instead stop within half a
        // step past the cameraLockX of 50.
        Engine.Step(200);
        Assert.InRange(camera.position.x, -50.5f, -50);
    }

    [Fact]
    public void CameraViewsSetTheirFixedPoses()
    {
        Transform camera = GameObject.Find("MainCamera").transform;

        Press("CameraControl", "CreationCamera");
        Assert.Equal(new Vector3(35, 4.8f, -91), camera.position);
        Near(new Vector3(30, 0, 0), camera.rotation.eulerAngles);

        Press("CameraControl", "ResetCamera");
        Assert.Equal(new Vector3(0, 7, -10), camera.position);
        Near(new Vector3(45, 0, 0), camera.rotation.eulerAngles);
    }

    [Fact]
    public void PointerEnteringTheHoverAreaIsLogged()
    {
        TextWriter standardOutput = Console.Out;
        var log = new StringWriter();
        // Debug.Log writes to the console, so the log is read by swapping Console.Out; finally
        // puts it back even when the press throws.
        Console.SetOut(log);
        try
        {
            Press("HoverArea", "OnMouseEnter");
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
        Assert.Equal("Mouse Entered", log.ToString().Trim());
    }

    [Fact]
    public void LegsSwingWhileWalkingThenSettleAtRest()
    {
        AnimalController bixo = Bixo;
        float startX = bixo.transform.position.x, highest = 0, lowest = 0;
        bixo.walking = true;
        for (int frame = 0; frame < 100; frame++)
        {
            Engine.Step(1);
            highest = Math.Max(highest, SignedZ(bixo.spawn1));
            lowest = Math.Min(lowest, SignedZ(bixo.spawn1));
            // spawn2 must swing opposite to spawn1 on every frame.
            Assert.Equal(-SignedZ(bixo.spawn1), SignedZ(bixo.spawn2), 0.01f);
        }
        // At a Movespeed of 0.05, 100 frames carry Bixo 5 units along x.
        Assert.Equal(startX + 100 * bixo.Movespeed, bixo.transform.position.x, 0.01f);
        Assert.InRange(highest, 27, 31);
        Assert.InRange(lowest, -31, -29);

        bixo.walking = false;
        // After 60 and again after 120 idle frames, the leg must be within one degree of upright.
        Engine.Step(60);
        Assert.InRange(SignedZ(bixo.spawn1), -1, 1);
        Engine.Step(60);
        Assert.InRange(SignedZ(bixo.spawn1), -1, 1);
    }

    [Fact]
    public void SecondStartFabricBuildsNothingMore()
    {
        Press("Creation", "StartFabric");
        // The second press must add no parts: Part would throw if a spawn point held two.
        Press("Creation", "StartFabric");

        Assert.Equal("Corpo1(Clone)", Part(Bixo.spawnCorpo).name);
        Assert.Equal("Pata1(Clone)", Part(Bixo.spawn1).name);
    }

    [Fact]
    public void EachSwapWrapsToTheFirstEntryAfterTheLast()
    {
        Press("Creation", "StartFabric");
        foreach (string swap in new[] { "trocarCorpoDir", "trocarPataDir", "trocaCabeca", "trocaRabo" })
        {
            Press("Bixo", swap);
            // Two presses from index 1 go to 2, then wrap to 0, since each list has three entries.
            Press("Bixo", swap);
        }

        Assert.Equal("Corpo0(Clone)", Part(Bixo.spawnCorpo).name);
        Assert.Equal("Pata0(Clone)", Part(Bixo.spawn1).name);
        Assert.Equal("Cabeca0(Clone)", Part(Bixo.spawnCabeca).name);
        Assert.Equal("Rabo0(Clone)", Part(Bixo.spawnRabo).name);
    }
}
