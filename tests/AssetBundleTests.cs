/*
 * Tests of the asset bundle operations. A Download subclass controls when the download counts as
 * done and whether FinishDownload throws, which lets the tests check how Update and IsDone work
 * together. The simulation operation is checked separately.
 */
using System;
using AssetBundles;
using UnityEngine;
using Xunit;

namespace D001Tests
{
    [Collection("Unity")]
    public class AssetBundleTests
    {
        /// <summary>
        /// finished drives downloadIsDone, finishCalls counts the calls to FinishDownload, and
        /// failOnce makes only the first of those calls throw.
        /// </summary>
        private class Download : AssetBundleDownloadOperation
        {
            public bool finished;
            public int finishCalls;
            public bool failOnce;

            public Download() : base("level1") { }

            protected override bool downloadIsDone { get { return finished; } }

            protected override void FinishDownload()
            {
                finishCalls++;
                if (failOnce)
                {
                    failOnce = false;
                    throw new InvalidOperationException("broken bundle");
                }
            }

            public override string GetSourceURL() { return "http://127.0.0.1/level1"; }
        }

        [Fact]
        public void DownloadFinishesOnceWhenItIsDone()
        {
            var op = new Download();
            // While the download is not done, Update returns true to be called again, and the
            // state stays Loading.
            Assert.True(op.Update());
            Assert.Equal(AssetBundleLoadState.Loading, op.state);

            op.finished = true;
            // Once the download is done, Update returns false and the operation completes. A
            // further Update does not finish it again, so finishCalls stays at 1.
            Assert.False(op.Update());
            Assert.False(op.Update());
            Assert.True(op.IsDone());
            Assert.Equal(1, op.finishCalls);
            Assert.Equal(AssetBundleLoadState.Completed, op.state);
        }

        [Fact]
        public void FailedFinishIsRetriedOnTheNextUpdate()
        {
            var op = new Download { finished = true, failOnce = true };

            // The exception from FinishDownload escapes Update and leaves the operation
            // unfinished; the next Update calls it again and succeeds, giving 2 calls.
            Assert.Throws<InvalidOperationException>(() => op.Update());
            Assert.False(op.IsDone());
            Assert.False(op.Update());
            Assert.Equal(2, op.finishCalls);
        }

        [Fact]
        public void SimulationHandsOutItsObjectAtOnce()
        {
            using (new UnityScope())
            {
                var asset = new GameObject("prefab");
                // The simulation hands back the object it was given at once, with progress already
                // 1; asking for a different type gives null.
                var op = new AssetBundleLoadAssetOperationSimulation(asset);

                Assert.Same(asset, op.GetAsset<GameObject>());
                Assert.Null(op.GetAsset<Material>());
                Assert.True(op.IsDone());
                Assert.Equal(1f, op.progress);
            }
        }
    }
}
