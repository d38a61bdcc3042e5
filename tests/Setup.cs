using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The engine's state is static: each test starts from an empty world, empty
    /// PlayerPrefs and a demo player, in a temporary persistentDataPath.</summary>
    public abstract class EngineTest
    {
        [ModuleInitializer]
        internal static void UseTemporaryFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid());
            Application.persistentDataPath = folder;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(folder, true);
        }

        protected EngineTest()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            DemoReachedManager.RemoveDemoReached();
            SelbeRio.Interface.MainInterface.ownsGame = false;
        }
    }
}
