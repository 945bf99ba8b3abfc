// Plain stand-ins for BepInEx, GTFO, Unity and the lobby board.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using TMPro;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute;
    public class BepInProcess(string ProcessName) : Attribute;
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogMessage(object data) => Console.WriteLine(data);
        public void LogDebug(object data) => Console.WriteLine(data);
        public void LogError(object data) => Console.WriteLine(data);
    }
}

namespace BepInEx.IL2CPP
{
    public abstract class BasePlugin
    {
        public Logging.ManualLogSource Log = new();
        public abstract void Load();
    }
}

namespace HarmonyLib
{
    public static class HarmonyExtensions
    {
        public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();
    }
}

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);

    public class Object
    {
        static readonly List<Object> objects = new();
        public Object() => objects.Add(this);
        /// <summary>
        /// Returns every constructed Object of type T, in creation order; Unity returns only active
        /// loaded ones.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => objects.OfType<T>().ToArray();
        /// <summary>
        /// Ignores original and parent and returns a fresh T, unlike Unity, which clones original
        /// under parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : new() => new T();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The new component is not attached to this object, unlike Unity's AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : new() => new T();
    }

    public class Component : Object
    {
        public Transform transform = new();
    }

    public class Transform
    {
        public Transform parent;
        public Vector3 localPosition;
    }
}

namespace TMPro
{
    public class TextMeshPro : Component
    {
        /// <summary>
        /// Prints the text instead of rendering it, unlike TextMeshPro.
        /// </summary>
        public void SetText(string text) => Console.WriteLine($"{transform.localPosition.y}: {text}");
    }
}

namespace CellMenu
{
    public class CM_Item : TextMeshPro
    {
        public Action<int> OnBtnPressCallback;
    }

    public class CM_PageLoadout : Component
    {
        public CM_Item m_copyLobbyIdButton = new();
        public Transform m_movingContentHolder = new();
        public void OnEnable() { }
    }
}

namespace SNetwork
{
    public record SNet_Player(string NickName);

    public class SNet_Lobby
    {
        public string name;
        public List<SNet_Player> Players = new();
    }

    public static class SNet
    {
        public static SNet_Player LocalPlayer;
        public static SNet_Lobby Lobby;
    }
}

namespace GameData
{
    public class GameDataBlockBase<T>
    {
        public static readonly Dictionary<uint, T> Blocks = new();
        public static T GetBlock(uint id) => Blocks[id];
    }

    public class RundownDataBlock : GameDataBlockBase<RundownDataBlock>
    {
        public RundownStorytellingData StorytellingData = new();
    }

    public class RundownStorytellingData
    {
        public string Title;
    }
}

namespace Globals
{
    public static class Global
    {
        public static uint RundownIdToLoad;
    }
}

public static class RundownManager
{
    public static string ActiveExpeditionHeader;
}

public class LobbyBoard
{
    readonly HttpListener listener = new();

    public LobbyBoard(string prefix)
    {
        listener.Prefixes.Add(prefix);
        listener.Start();
    }

    public string Receive()
    {
        var context = listener.GetContext();
        using (context.Response) return new StreamReader(context.Request.InputStream).ReadToEnd();
    }
}
