// The start, doing the engine's part: lays the scene out, then runs and prints one frame for each line read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Scene references filled by Layout and read by Main's printout and the tests.
    /// </summary>
    public static GameObject player, virus;
    public static Transform cam;
    public static PlayerShoot shoot;
    public static Slider bar;
    public static Canvas inventory, startUI;

    /// <summary>
    /// Runs one frame and prints one state line per input line, until ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Layout();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Frame(line);
            var viruses = With<DummyVirus>().Select(g => $" virus {g.transform.position} health {g.GetComponent<Health>().cHealth}");
            Console.WriteLine($"t {Time.time:F2} player {player.transform.position} view {cam.forward} {shoot.fireMode}"
                + $" {(shoot.cdIndicator.color == Color.red ? "red" : "green")} bullets {With<Projectile>().Count()}{string.Concat(viruses)}"
                + $" bar {bar.value} inventory {inventory.gameObject.activeSelf} startUI {startUI.gameObject.activeSelf} cursor {Cursor.lockState}");
        }
    }

    public static void Layout()
    {
        // Must come first: each GameObject constructor registers itself in Engine.objects, so
        // without it a second Layout, as the tests do, would keep the old scene running.
        Engine.Reset();
        Box("Ground", "Ground", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
        player = Box("Player", "Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        var rb = player.AddComponent<Rigidbody>();
        cam = new GameObject("Camera").transform;
        var spawn = new GameObject("Spawn").transform;
        // The spawn sits one unit ahead of the camera in the camera's local space, so it follows
        // the camera's position and turn.
        spawn.SetParent(cam);
        spawn.localPosition = new Vector3(0, 0, 1);
        var move = player.AddComponent<PlayerMove>();
        move.rb = player.AddComponent<PlayerJump>().rb = rb;
        move.cameraTransform = player.AddComponent<CamControl>().cameraTransform = cam;

        var bullet = Box("Bullet", "Untagged", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
        // Taken out of Engine.objects, the bullet gets no frames, physics or collisions and is not
        // counted by With; it is reached only through shoot.bulletFab.
        Engine.objects.Remove(bullet);
        shoot = player.AddComponent<PlayerShoot>();
        shoot.bulletFab = bullet.AddComponent<Projectile>().rb = bullet.AddComponent<Rigidbody>();
        // Copies made by Object.Instantiate keep this value, because it is cloned along with the
        // component.
        shoot.bulletFab.useGravity = false;
        shoot.spawn = spawn;
        shoot.camera = cam;
        shoot.cdIndicator = new GameObject("Cooldown").AddComponent<Image>();

        virus = Box("Virus", "Enemy", new Vector3(0, 1, 10), new Vector3(2, 2, 2));
        virus.AddComponent<Health>();
        virus.AddComponent<DummyVirus>();
        virus.AddComponent<InitTag>();
        new GameObject("Part").transform.SetParent(virus.transform);
        new GameObject("Part").transform.SetParent(virus.transform);
        var handler = new GameObject("Health Bar").AddComponent<HealthBarHandler>();
        handler.obj = virus;
        handler.health = new GameObject("Health Canvas").AddComponent<Canvas>();
        handler.healthSlider = bar = new GameObject("Slider").AddComponent<Slider>();

        var open = player.AddComponent<OpenInventory>();
        open.inventory = inventory = new GameObject("Inventory").AddComponent<Canvas>();
        open.startUI = startUI = new GameObject("Start UI").AddComponent<Canvas>();
    }

    /// <summary>
    /// Inactive objects count, but the bullet template and removed objects do not.
    /// </summary>
    public static IEnumerable<GameObject> With<T>() => Engine.objects.Where(g => g.GetComponent<T>() != null);

    /// <summary>
    /// Without a Rigidbody the box stays put and serves as ground for Engine's landing rule.
    /// </summary>
    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    // One line: names held in this frame and Name=number axes, separated by commas.
    public static void Frame(string line)
    {
        // " Vertical=1, ,LeftShift" gives Vertical=1 and LeftShift; an empty line releases every
        // button and zeroes every axis.
        var items = line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        // Invariant parsing reads 4.5 under any culture; "a=1=2" reads 1, while a repeated axis
        // name or a non-number throws.
        Input.Set(items.Where(i => !i.Contains('=')), items.Where(i => i.Contains('='))
            .ToDictionary(i => i.Split('=')[0].Trim(), i => float.Parse(i.Split('=')[1], CultureInfo.InvariantCulture)));
        // Input is set first, so this frame's scripts see this line and GetButtonDown compares it
        // with the previous line.
        Engine.Frame();
    }
}
