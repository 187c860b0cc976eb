// The game's start in a terminal: builds the scene, runs 50 frames a second in real time, reads keys
// without echo and prints a status line each game second and after each key. `--cheat` ticks the debug keys.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

var gm = Scene.Build(args.Contains("--cheat"));
bool quit = false;
Application.quitting += () => quit = true;

var keys = new ConcurrentQueue<char>();
new Thread(() =>
{
    for (int key; (key = Console.IsInputRedirected ? Console.Read() : Console.ReadKey(true).KeyChar) >= 0;)
        keys.Enqueue((char)key);
}) { IsBackground = true }.Start();

Console.WriteLine("Space or Enter: begin, send a bee | 0-7: store buttons | G: collider outlines | Esc: quit");
var clock = Stopwatch.StartNew();
for (long frame = 0; !quit; frame++)
{
    bool pressed = !keys.IsEmpty;
    while (keys.TryDequeue(out char key))
        Scene.Press(gm, key);
    Engine.Step();
    if (pressed || frame % 50 == 0)
        Console.WriteLine(Scene.Status(gm));
    long wait = (frame + 1) * 20 - clock.ElapsedMilliseconds;
    if (wait > 0)
        Thread.Sleep((int)wait);
}
