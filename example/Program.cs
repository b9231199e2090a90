// The host's part, as a game does it: a small scene, DevTools.Create() at the start, then the
// player's text loop on standard input (see README.md).
using System;
using UnityEngine;

var camera = new GameObject("Main Camera");
camera.tag = "MainCamera";
camera.AddComponent<Camera>();
new GameObject("Directional Light").AddComponent<Light>();
GameObject.CreatePrimitive(PrimitiveType.Cube);

DevTools.DevTools.Create();
Player.Run(Console.In, Console.Out);
