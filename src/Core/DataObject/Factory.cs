/*
 * Holds one factory's numbers as plain properties with no behaviour of their own: identity, type,
 * level, build state, resource costs, harvest timers, item counts, and upgrade and sell prices.
 * Each cost, timer, count and price comes in five parallel copies, an unsuffixed one and ones
 * numbered 1 to 4, and nothing here picks among them by Level or any other value. Because it is a
 * MonoBehaviour, instances are made with AddComponent on a GameObject rather than with new.
 */
using UnityEngine;

namespace Core.DataObject
{
    public class Factory : MonoBehaviour
    {
        #region variable

        /// <summary>
        /// These private fields have no SerializeField attribute, so Unity neither shows them in
        /// the Inspector nor saves them with a scene. Every value starts at zero or false and holds
        /// only what code assigns at runtime.
        /// </summary>
        private int id;
        private bool actived;
        private int typefactory;
        private int level;
        private int statesBuild;

        /// <summary>
        /// Gold, wood, stone and water each have five separate fields rather than an array, so
        /// choosing one by a runtime number needs a switch over the numbered properties.
        /// </summary>
        private int gold;
        private int gold1;
        private int gold2;
        private int gold3;
        private int gold4;

        private int wood;
        private int wood1;
        private int wood2;
        private int wood3;
        private int wood4;

        private int stone;
        private int stone1;
        private int stone2;
        private int stone3;
        private int stone4;

        private int water;
        private int water1;
        private int water2;
        private int water3;
        private int water4;

        /// <summary>
        /// Timeharvest and Timeharvestmax are independent ints and no setter compares them: setting
        /// Timeharvest to 90 while Timeharvestmax is 60 is stored as given, so any ordering between
        /// a timer and its maximum is up to callers.
        /// </summary>
        private int timeharvest;
        private int timeharvest1;
        private int timeharvest2;
        private int timeharvest3;
        private int timeharvest4;

        private int timeharvestmax;
        private int timeharvestmax1;
        private int timeharvestmax2;
        private int timeharvestmax3;
        private int timeharvestmax4;

        /// <summary>
        /// Numberitems is likewise never checked against Numberitemsmax, so assigning 12 when the
        /// maximum is 10 keeps 12.
        /// </summary>
        private int numberitems;
        private int numberitems1;
        private int numberitems2;
        private int numberitems3;
        private int numberitems4;

        private int numberitemsmax;
        private int numberitemsmax1;
        private int numberitemsmax2;
        private int numberitemsmax3;
        private int numberitemsmax4;

        /// <summary>
        /// Upgrade and sell prices are plain ints too, so a zero or negative value is stored as
        /// given and the reading code decides what it means.
        /// </summary>
        private int goldupgrade;
        private int goldupgrade1;
        private int goldupgrade2;
        private int goldupgrade3;
        private int goldupgrade4;

        private int goldsell;
        private int goldsell1;
        private int goldsell2;
        private int goldsell3;
        private int goldsell4;
        
        #endregion

        #region getset

        /// <summary>
        /// Every property below gets and sets its backing field directly and raises no event, so a
        /// change notifies no view; readers see the new value only when they next read it.
        /// </summary>
        public int Id
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// Actived is a bare flag; setting it does not enable or disable the GameObject or this
        /// component.
        /// </summary>
        public bool Actived
        {
            get => actived;
            set => actived = value;
        }

        /// <summary>
        /// Typefactory accepts any int; the class defines no list of valid types.
        /// </summary>
        public int Typefactory
        {
            get => typefactory;
            set => typefactory = value;
        }

        /// <summary>
        /// Level is only stored; it does not change which numbered set the unsuffixed properties
        /// return.
        /// </summary>
        public int Level
        {
            get => level;
            set => level = value;
        }

        public int Gold
        {
            get => gold;
            set => gold = value;
        }

        public int Wood
        {
            get => wood;
            set => wood = value;
        }

        public int Stone
        {
            get => stone;
            set => stone = value;
        }

        public int Water
        {
            get => water;
            set => water = value;
        }

        public int Timeharvest
        {
            get => timeharvest;
            set => timeharvest = value;
        }

        public int Timeharvestmax
        {
            get => timeharvestmax;
            set => timeharvestmax = value;
        }

        public int Numberitems
        {
            get => numberitems;
            set => numberitems = value;
        }

        public int Numberitemsmax
        {
            get => numberitemsmax;
            set => numberitemsmax = value;
        }

        public int Goldupgrade
        {
            get => goldupgrade;
            set => goldupgrade = value;
        }

        public int Goldsell
        {
            get => goldsell;
            set => goldsell = value;
        }

        public int StatesBuild
        {
            get => statesBuild;
            set => statesBuild = value;
        }

        /// <summary>
        /// Gold1 to Gold3 and their sibling properties carry on the parallel sets; the 4-suffixed
        /// properties are grouped further down, after Goldsell3.
        /// </summary>
        public int Gold1
        {
            get => gold1;
            set => gold1 = value;
        }

        public int Gold2
        {
            get => gold2;
            set => gold2 = value;
        }

        public int Gold3
        {
            get => gold3;
            set => gold3 = value;
        }

        public int Wood1
        {
            get => wood1;
            set => wood1 = value;
        }

        public int Wood2
        {
            get => wood2;
            set => wood2 = value;
        }

        public int Wood3
        {
            get => wood3;
            set => wood3 = value;
        }

        public int Stone1
        {
            get => stone1;
            set => stone1 = value;
        }

        public int Stone2
        {
            get => stone2;
            set => stone2 = value;
        }

        public int Stone3
        {
            get => stone3;
            set => stone3 = value;
        }

        public int Water1
        {
            get => water1;
            set => water1 = value;
        }

        public int Water2
        {
            get => water2;
            set => water2 = value;
        }

        public int Water3
        {
            get => water3;
            set => water3 = value;
        }

        public int Timeharvest1
        {
            get => timeharvest1;
            set => timeharvest1 = value;
        }

        public int Timeharvest2
        {
            get => timeharvest2;
            set => timeharvest2 = value;
        }

        public int Timeharvest3
        {
            get => timeharvest3;
            set => timeharvest3 = value;
        }

        public int Timeharvestmax1
        {
            get => timeharvestmax1;
            set => timeharvestmax1 = value;
        }

        public int Timeharvestmax2
        {
            get => timeharvestmax2;
            set => timeharvestmax2 = value;
        }

        public int Timeharvestmax3
        {
            get => timeharvestmax3;
            set => timeharvestmax3 = value;
        }

        public int Numberitems1
        {
            get => numberitems1;
            set => numberitems1 = value;
        }

        public int Numberitems2
        {
            get => numberitems2;
            set => numberitems2 = value;
        }

        public int Numberitems3
        {
            get => numberitems3;
            set => numberitems3 = value;
        }

        public int Numberitemsmax1
        {
            get => numberitemsmax1;
            set => numberitemsmax1 = value;
        }

        public int Numberitemsmax2
        {
            get => numberitemsmax2;
            set => numberitemsmax2 = value;
        }

        public int Numberitemsmax3
        {
            get => numberitemsmax3;
            set => numberitemsmax3 = value;
        }

        public int Goldupgrade1
        {
            get => goldupgrade1;
            set => goldupgrade1 = value;
        }

        public int Goldupgrade2
        {
            get => goldupgrade2;
            set => goldupgrade2 = value;
        }

        public int Goldupgrade3
        {
            get => goldupgrade3;
            set => goldupgrade3 = value;
        }

        public int Goldsell1
        {
            get => goldsell1;
            set => goldsell1 = value;
        }

        public int Goldsell2
        {
            get => goldsell2;
            set => goldsell2 = value;
        }

        public int Goldsell3
        {
            get => goldsell3;
            set => goldsell3 = value;
        }

        /// <summary>
        /// These 4-suffixed properties complete the fifth copy of each quantity, so adding a sixth
        /// copy means a new field and property for each of the ten quantities.
        /// </summary>
        public int Gold4
        {
            get => gold4;
            set => gold4 = value;
        }

        public int Wood4
        {
            get => wood4;
            set => wood4 = value;
        }

        public int Stone4
        {
            get => stone4;
            set => stone4 = value;
        }

        public int Water4
        {
            get => water4;
            set => water4 = value;
        }

        public int Timeharvest4
        {
            get => timeharvest4;
            set => timeharvest4 = value;
        }

        public int Timeharvestmax4
        {
            get => timeharvestmax4;
            set => timeharvestmax4 = value;
        }

        public int Numberitems4
        {
            get => numberitems4;
            set => numberitems4 = value;
        }

        public int Numberitemsmax4
        {
            get => numberitemsmax4;
            set => numberitemsmax4 = value;
        }

        public int Goldupgrade4
        {
            get => goldupgrade4;
            set => goldupgrade4 = value;
        }

        public int Goldsell4
        {
            get => goldsell4;
            set => goldsell4 = value;
        }

        #endregion
    }
}
