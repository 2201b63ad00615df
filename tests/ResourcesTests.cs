/*
 * Checks that the plug-in assembly's non-public Resources class has exactly ten static Bitmap
 * properties, and that each bitmap is square with a side equal to the number after the last
 * underscore in the property's name; a property ending in _32 must hold a 32 by 32 bitmap.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace AllaVio.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EachIconHasTheSizeItsNameSays()
        {
            var resources = typeof(AgiRibbonApplication).Assembly.GetType("AllaVio.Properties.Resources");
            var icons = resources.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(Bitmap)).ToList();

            Assert.Equal(10, icons.Count);
            foreach (var icon in icons)
            {
                int size = int.Parse(icon.Name.Substring(icon.Name.LastIndexOf('_') + 1));
                var bitmap = (Bitmap)icon.GetValue(null);
                Assert.True(bitmap != null && bitmap.Size == new Size(size, size), icon.Name);
            }
        }
    }
}
