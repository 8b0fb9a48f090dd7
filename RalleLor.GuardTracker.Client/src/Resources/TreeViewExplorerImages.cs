/*
 * Loads the tree view explorer bitmaps once from the Images.TreeViewExplorer resource folder into
 * shared static properties. Each image, including the blocked variants of Building and Car and
 * both group states, is decoded in the static constructor before any member is first used.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Resources
{
    public static class TreeViewExplorerImages
    {
        /// <summary>
        /// This resolves to building.png in Images.TreeViewExplorer, a separate resource and object
        /// from CommonImages.Building and UnitGridViewExplorerImages.Building.
        /// </summary>
        public static Bitmap Building { get; private set; }
        public static Bitmap BuildingBlocked { get; private set; }
        public static Bitmap Car { get; private set; }
        public static Bitmap CarBlocked { get; private set; }
        public static Bitmap DotBlue { get; private set; }
        public static Bitmap DotRed { get; private set; }
        public static Bitmap Inputs { get; private set; }
        public static Bitmap Outputs { get; private set; }
        public static Bitmap Tasks { get; private set; }
        public static Bitmap GroupExpanded { get; private set; }
        public static Bitmap GroupCollapsed { get; private set; }
        public static Bitmap Partitions { get; private set; }

        static TreeViewExplorerImages()
        {
            Building = GetBitmap("building.png");
            BuildingBlocked = GetBitmap("building_blocked.png");
            Car = GetBitmap("car.png");
            CarBlocked = GetBitmap("car_blocked.png");
            DotBlue = GetBitmap("dot_blue.png");
            DotRed = GetBitmap("dot_red.png");
            Inputs = GetBitmap("inputs.png");
            Outputs = GetBitmap("outputs.png");
            Tasks = GetBitmap("tasks.png");
            // GroupCollapsed is assigned before GroupExpanded, opposite to the declaration order;
            // each load is independent, so the order does not matter.
            GroupCollapsed = GetBitmap("group_collapsed.png");
            GroupExpanded = GetBitmap("group_expanded.png");
            Partitions = GetBitmap("partitions.png");
        }

        private static Bitmap GetBitmap(string imageName)
        {
            return ResourceHelper.GetBitmap("Images.TreeViewExplorer", imageName);
        }
    }
}
