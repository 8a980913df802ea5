/*
 * Builds the scene's objects in a fixed order with fixed values: a camera and its controller, two
 * menus, the Fauna and Flora objects, the creature Bixo with its seven spawn points and three
 * entries each of body, legs, head and tail, and the Creation and HoverArea objects. Part
 * templates hang under the inactive Prefabs root, so GameObject.Find and the engine's frame loop
 * skip them. Instantiate still makes active copies of them, because each template's own activeSelf
 * stays true. Build only adds to Engine.objects and never clears it, so a caller rebuilding the
 * scene clears it first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the objects the game's scene holds, with the values the Inspector would set. Prefabs are
/// blank placeholders, since the art is missing, kept under the inactive root Prefabs.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Kept so the host's show command can leave the templates out of its listing.
    /// </summary>
    public static GameObject prefabs;

    public static void Build()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var camera = new GameObject("MainCamera");
        camera.transform.position = new Vector3(0, 7, -10);
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        var cameraControl = new GameObject("CameraControl").AddComponent<CameraControl>();
        cameraControl.camera = camera;
        cameraControl.cameraSpeed = 0.5f;
        cameraControl.cameraLockX = 50;
        cameraControl.cameraLockY = 50;

        var menus = new GameObject("Menus").AddComponent<MenusController>();
        menus.STDmenu = new GameObject("STDmenu");
        menus.creationMenu = new GameObject("CreationMenu");
        menus.creationMenu.SetActive(false);

        var fauna = new GameObject("Fauna");
        var faunaController = fauna.AddComponent<FaunaController>();
        faunaController.inactiveAnimals = new List<GameObject>();
        faunaController.activeAnimals = new List<GameObject>();

        var flora = new GameObject("Flora").AddComponent<MushroomSpawner>();
        flora.gramaPrefab = Child("Grama", prefabs);
        flora.mushPrefab = Child("Mushroom", prefabs);
        flora.arvorePrefab = Child("Arvore", prefabs);

        var bixo = new GameObject("Bixo");
        var animal = bixo.AddComponent<AnimalController>();
        animal.spawnCorpo = Child("SpawnCorpo", bixo);
        animal.spawn1 = Child("Spawn1", bixo);
        animal.spawn2 = Child("Spawn2", bixo);
        animal.spawn3 = Child("Spawn3", bixo);
        animal.spawn4 = Child("Spawn4", bixo);
        animal.spawnCabeca = Child("SpawnCabeca", bixo);
        animal.spawnRabo = Child("SpawnRabo", bixo);
        // Set after the spawn points are parented, so they move with Bixo: their local positions
        // stay zero and their world positions become (35, 0, -85).
        bixo.transform.position = new Vector3(35, 0, -85);
        animal.Bixo = bixo;
        animal.controller = fauna;
        animal.Movespeed = 0.05f;
        animal.corpos = new Body[3];
        animal.patas = new Legs[3];
        animal.cabecas = new Head[3];
        animal.rabos = new Tail[3];
        // Entry i grows with i; for i = 1 the legs get bodyHeigh 1.0 and the tail gets tailSize
        // 0.4, the values the tests read back.
        for (int i = 0; i < 3; i++)
        {
            animal.corpos[i] = new Body
            {
                BodyPrefab = Child("Corpo" + i, prefabs), patasSPx = 0.6f + 0.2f * i, patasSPy = -0.3f, patasSPz = 0.4f + 0.1f * i,
                cabecaSPx = 1.0f + 0.2f * i, cabecaSPy = 0.5f, raboSPx = -1.0f - 0.2f * i, raboSPy = 0.2f + 0.1f * i, rY = 10 * i
            };
            animal.patas[i] = new Legs { LegPrefab = Child("Pata" + i, prefabs), bodyHeigh = 0.8f + 0.2f * i };
            animal.cabecas[i] = new Head { HeadPrefab = Child("Cabeca" + i, prefabs), rY = 15 * i, Yoffset = 0.1f + 0.1f * i };
            animal.rabos[i] = new Tail { TailPrefab = Child("Rabo" + i, prefabs), rZ = 5 * i, tailSize = 0.3f + 0.1f * i };
        }

        new GameObject("Creation").AddComponent<creationContoller>().AnimalFabric = bixo;
        new GameObject("HoverArea").AddComponent<cameraMover>();
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
