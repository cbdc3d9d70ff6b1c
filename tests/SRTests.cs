/*
 * Tests SRDebugger and SRF helpers inside the test environment. The cases cover the start-up log
 * of SRDebug.Init and the listener calls from SROptions. They also cover byte-size formatting,
 * recursive folder deletion and cloning through SRInstantiate.
 */
using System.Collections.Generic;
using System.IO;
using SRDebugger;
using SRF;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SRTests : GameTest
    {
        [Fact]
        public void InitStartsTheConsoleThenTheDebugServiceAndInstanceKeepsIt()
        {
            // Init logs the console service starting before the debug service.
            SRDebug.Init();
            Assert.NotNull(SRDebug.Instance);
            // Repeated reads of Instance return one and the same object.
            Assert.Same(SRDebug.Instance, SRDebug.Instance);
            // Carriage returns are stripped so the comparison does not depend on the platform's
            // line endings.
            Assert.Equal("SRDebugger: console service started\nSRDebugger: debug service started\n", Log.ToString().Replace("\r", ""));
        }

        [Fact]
        public void OptionsTellEachListenerTheChangedPropertyAndNoneIsFine()
        {
            // Raising a change with no listeners must not throw.
            SROptions.Current.OnPropertyChanged("Nobody");
            var heard = new List<string>();
            // The first listener also records whether the sender is SROptions.Current itself.
            SROptionsPropertyChanged first = (sender, name) => heard.Add((sender == SROptions.Current) + " first " + name);
            SROptionsPropertyChanged second = (sender, name) => heard.Add("second " + name);
            SROptions.Current.PropertyChanged += first;
            SROptions.Current.PropertyChanged += second;
            SROptions.Current.OnPropertyChanged("Speed");
            // SROptions.Current is reached through a static member, so the handlers are removed to
            // keep them out of later tests.
            SROptions.Current.PropertyChanged -= first;
            SROptions.Current.PropertyChanged -= second;
            // Listeners are called in the order they subscribed, each with the changed property
            // name.
            Assert.Equal(new[] { "True first Speed", "second Speed" }, heard);
        }

        /// <summary>
        /// Units step by 1024, and the unit is chosen by the value's magnitude while its sign is
        /// kept. 0xFFFFF is 1048575 bytes, which is 1023.999 KB, just short of 1 MB. 1572864 is 1.5
        /// × 1048576, giving 1.5 MB. The last case is -1.5 × 2^60 bytes, giving -1.5 EB.
        /// </summary>
        [Theory]
        [InlineData(-500, "-500 B")]
        [InlineData(1023, "1023 B")]
        [InlineData(1024, "1 KB")]
        [InlineData(0xFFFFF, "1023.999 KB")]
        [InlineData(1572864, "1.5 MB")]
        [InlineData(0x40000000, "1 GB")]
        [InlineData(0x10000000000, "1 TB")]
        [InlineData(0x4000000000000, "1 PB")]
        [InlineData(0x1000000000000000, "1 EB")]
        [InlineData(-0x1800000000000000, "-1.5 EB")]
        public void BytesReadableUsesTheUnitOfItsSize(long bytes, string text)
        {
            Assert.Equal(text, SRFileUtil.GetBytesReadable(bytes));
        }

        [Fact]
        public void DeleteDirectoryRemovesAFolderWithItsContents()
        {
            // The folder lives under Unity's persistentDataPath, with a nested folder and file so
            // deletion has to recurse.
            var folder = Path.Combine(Application.persistentDataPath, "Logs");
            Directory.CreateDirectory(Path.Combine(folder, "Inner"));
            File.WriteAllText(Path.Combine(folder, "Inner", "log.txt"), "x");
            SRFileUtil.DeleteDirectory(folder);
            Assert.False(Directory.Exists(folder));
            // Deleting a folder that is already gone throws DirectoryNotFoundException.
            Assert.Throws<DirectoryNotFoundException>(() => SRFileUtil.DeleteDirectory(folder));
        }

        [Fact]
        public void InstantiateClonesAPrefabOrComponentAndLeavesThePrefab()
        {
            var prefab = StandIn.CreatePrefab("Panel");
            var group = prefab.AddComponent<CanvasGroup>();
            group.alpha = 0.5f;
            new GameObject("Child").transform.SetParent(prefab.transform, false);

            var clone = SRInstantiate.Instantiate(prefab);
            var groupClone = SRInstantiate.Instantiate(group);
            // The third overload also places the clone at the given position and rotation.
            var placed = SRInstantiate.Instantiate(group, new Vector3(1, 2, 3), Quaternion.Euler(0, 0, 90));

            foreach (var copy in new[] { clone, groupClone.gameObject, placed.gameObject })
            {
                Assert.NotSame(prefab, copy);
                Assert.Equal(0.5f, copy.GetComponent<CanvasGroup>().alpha);
                Assert.Equal("Child", copy.transform.GetChild(0).name);
            }
            Assert.Equal((new Vector3(1, 2, 3), 90f), (placed.transform.localPosition, placed.transform.localRotation.eulerAngles.z));
            // The prefab itself keeps its zero position, zero rotation and single child.
            Assert.Equal((Vector3.zero, 0f, 1), (prefab.transform.localPosition, prefab.transform.localRotation.eulerAngles.z, prefab.transform.childCount));
            Assert.NotSame(group, groupClone);
        }
    }
}
