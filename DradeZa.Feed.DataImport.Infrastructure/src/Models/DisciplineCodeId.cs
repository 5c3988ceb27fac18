/*
 * Enumerates discipline codes with explicit numbers, each carrying a DescriptionAttribute text
 * that reflection on the enum field can read for display.
 */
using System.ComponentModel;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    /// <summary>
    /// Every value is explicit, so reordering members keeps their numbers and only editing a number
    /// changes them. GEN to WRE use 0 to 57, and ALP to SMT use 1001 to 1017.
    /// </summary>
    public enum DisciplineCodeId
    {
        /// <summary>
        /// Zero, so a default or unset DisciplineCodeId reads as GEN, which the description defines
        /// as covering all disciplines rather than one.
        /// </summary>
        [Description("General == All disciplines")]
        GEN = 0,

        [Description("Basketball")]
        BKB = 1,

        [Description("Rowing")]
        ROW = 2,

        [Description("Swimming Artistic")]
        SWA = 3,

        [Description("Taekwondo")]
        TKW = 4,

        [Description("Aquatics Sport")]
        AQU = 5,

        [Description("Archery")]
        ARC = 6,

        [Description("Olympic Arts Festival")]
        ART = 7,

        [Description("Athletics")]
        ATH = 8,

        [Description("Badminton")]
        BDM = 9,

        [Description("3x3 Basketball")]
        BK3 = 10,

        [Description("Cycling BMX Freestyle")]
        BMF = 11,

        [Description("Cycling BMX Racing")]
        BMX = 12,

        [Description("Boxing")]
        BOX = 13,

        [Description("Baseball/Softball")]
        BSB = 14,

        /// <summary>
        /// BSK and BKB are separate values with separate descriptions, so a lookup by description
        /// text needs the exact string, such as Basketball Sport.
        /// </summary>
        [Description("Basketball Sport")]
        BSK = 15,

        [Description("Canoe Sport")]
        CAS = 16,

        [Description("Ceremonies")]
        CER = 17,

        [Description("Sport Climbing")]
        CLB = 18,

        [Description("Cycling Road")]
        CRD = 19,

        [Description("Canoe Slalom")]
        CSL = 20,

        [Description("Canoe Sprint")]
        CSP = 21,

        [Description("Cycling Track")]
        CTR = 22,

        [Description("Cycling Sport")]
        CYC = 23,

        [Description("Diving")]
        DIV = 24,

        [Description("Equestrian")]
        EQU = 25,

        [Description("Football")]
        FBL = 26,

        [Description("Fencing")]
        FEN = 27,

        /// <summary>
        /// The numbers 28, 30 and 42 have no member. Casting one of them gives an unnamed value for
        /// which Enum.IsDefined returns false and ToString returns the digits, for example 28.
        /// </summary>
        [Description("Artistic Gymnastics")]
        GAR = 29,

        [Description("Golf")]
        GLF = 31,

        [Description("Rhythmic Gymnastics")]
        GRY = 32,

        [Description("Trampoline Gymnastics")]
        GTR = 33,

        [Description("Gymnastics Sport")]
        GYM = 34,

        [Description("Handball")]
        HBL = 35,

        [Description("Hockey")]
        HOC = 36,

        [Description("Judo")]
        JUD = 37,

        [Description("Karate")]
        KTE = 38,

        [Description("Modern Pentathlon")]
        MPN = 39,

        [Description("Cycling Mountain Bike")]
        MTB = 40,

        [Description("Marathon Swimming")]
        OWS = 41,

        [Description("Rugby")]
        RUG = 43,

        [Description("Sailing")]
        SAL = 44,

        [Description("Shooting")]
        SHO = 45,

        [Description("Skateboarding")]
        SKB = 46,

        [Description("Surfing")]
        SRF = 47,

        [Description("Swimming")]
        SWM = 48,

        [Description("Tennis")]
        TEN = 49,

        [Description("Triathlon")]
        TRI = 50,

        [Description("Table Tennis")]
        TTE = 51,

        [Description("Beach Volleyball")]
        VBV = 52,

        [Description("Volleyball Sport")]
        VOL = 53,

        [Description("Volleyball")]
        VVO = 54,

        [Description("Weightlifting")]
        WLF = 55,

        [Description("Water Polo")]
        WPO = 56,

        [Description("Wrestling")]
        WRE = 57,

        /// <summary>
        /// A second range starts at 1001, so numeric comparisons sort all of these members after
        /// every member of the first range.
        /// </summary>
        [Description("Alpine Skiing")]
        ALP = 1001,

        [Description("Bobsleigh")]
        BOB = 1002,

        [Description("Biathlon")]
        BTH = 1003,

        [Description("Cross Country Skiing")]
        CCS = 1004,

        [Description("Curling")]
        CUR = 1005,

        [Description("Freestyle Skiing")]
        FRS = 1006,

        [Description("Figure Skating")]
        FSK = 1007,

        [Description("Ice Hockey")]
        IHO = 1008,
        
        [Description("Luge")]
        LUG = 1009,

        [Description("Nordic Combined")]
        NCB = 1010,

        [Description("Snowboard")]
        SBD = 1011,

        [Description("Ski Jumping")]
        SJP = 1012,

        [Description("Skeleton")]
        SKN = 1013,

        [Description("Speed Skating")]
        SSK = 1014,

        [Description("Short Track Speed Skating")]
        STK = 1015,

        [Description("Ski Orienteering")]
        SOR = 1016,

        [Description("Ski Mountaineering")]
        SMT = 1017
    }
}
