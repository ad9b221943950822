using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TransformExtendTests
    {
        [Fact]
        public void PathOfParentNamesEveryAncestorBelowTheRoot()
        {
            var root = new GameObject("UI Root");
            var panel = new GameObject("main");
            panel.transform.SetParent(root.transform, false);
            var label = new GameObject("label");
            label.transform.SetParent(panel.transform, false);

            Assert.Equal("main/label", label.transform.GetTransformPathOfParent());
            Assert.Equal("main", panel.transform.GetTransformPathOfParent());
            Object.DestroyImmediate(root);
        }
    }
}
