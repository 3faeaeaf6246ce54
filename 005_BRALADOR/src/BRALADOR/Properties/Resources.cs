using System.Drawing;

namespace BRALADOR.Properties
{
    /// <summary>
    /// 카운터 화면 이미지
    /// </summary>
    internal static class Resources
    {
        // BRALADOR/Properties/Resources/*.png, embedded as BRALADOR.Resources.이름.png (Resources.props)
        private static Bitmap GetBitmap(string name)
        {
            // GetManifestResourceStream returns null when no embedded resource has this exact,
            // case-sensitive name, and building a Bitmap from that null stream throws. So each
            // property name below must match its .png file name exactly.
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("BRALADOR.Resources." + name + ".png"))
            {
                using (var image = new Bitmap(stream))
                {
                    // A Bitmap built from a stream needs that stream open for as long as the
                    // Bitmap lives. Copying it into a new Bitmap lets both the stream and the
                    // temporary image be disposed here.
                    return new Bitmap(image);
                }
            }
        }

        /// <summary>
        /// Every read of one of these properties decodes and returns a new Bitmap and nothing is
        /// cached. The caller owns it, and two reads never give the same instance.
        /// </summary>
        internal static Bitmap BOTTOM_LOG_BTN_MEMO_SAVE => GetBitmap("BOTTOM_LOG_BTN_MEMO_SAVE");
        internal static Bitmap BOTTOM_LOG_BTN_OPEN => GetBitmap("BOTTOM_LOG_BTN_OPEN");
        internal static Bitmap BOTTOM_LOG_BTN_SYS_SETTING => GetBitmap("BOTTOM_LOG_BTN_SYS_SETTING");
        internal static Bitmap BOT_TOOLTIP_NOTIFICATION => GetBitmap("BOT_TOOLTIP_NOTIFICATION");
        internal static Bitmap BOT_TOOLTIP_UPDATE => GetBitmap("BOT_TOOLTIP_UPDATE");
        internal static Bitmap DETAIL_USERINFO_BACK => GetBitmap("DETAIL_USERINFO_BACK");
        internal static Bitmap GOODS_SALE_COUNT_INPUT_GROUP => GetBitmap("GOODS_SALE_COUNT_INPUT_GROUP");
        internal static Bitmap GOODS_SALE_OPTION_GROUP => GetBitmap("GOODS_SALE_OPTION_GROUP");
        internal static Bitmap Grade_Angry_L => GetBitmap("Grade_Angry_L");
        internal static Bitmap Grade_Badge1_L => GetBitmap("Grade_Badge1_L");
        internal static Bitmap Grade_Badge2_L => GetBitmap("Grade_Badge2_L");
        internal static Bitmap Grade_Badge3_L => GetBitmap("Grade_Badge3_L");
        internal static Bitmap Grade_Badge4_L => GetBitmap("Grade_Badge4_L");
        internal static Bitmap Grade_Badge5_L => GetBitmap("Grade_Badge5_L");
        internal static Bitmap Grade_Jewelry1_L => GetBitmap("Grade_Jewelry1_L");
        internal static Bitmap Grade_Jewelry2_L => GetBitmap("Grade_Jewelry2_L");
        internal static Bitmap Grade_Jewelry3_L => GetBitmap("Grade_Jewelry3_L");
        internal static Bitmap Grade_Jewelry4_L => GetBitmap("Grade_Jewelry4_L");
        internal static Bitmap Grade_Jewelry5_L => GetBitmap("Grade_Jewelry5_L");
        internal static Bitmap Grade_Medal1_L => GetBitmap("Grade_Medal1_L");
        internal static Bitmap Grade_Medal2_L => GetBitmap("Grade_Medal2_L");
        internal static Bitmap Grade_Medal3_L => GetBitmap("Grade_Medal3_L");
        internal static Bitmap Grade_Medal4_L => GetBitmap("Grade_Medal4_L");
        internal static Bitmap Grade_Medal5_L => GetBitmap("Grade_Medal5_L");
        internal static Bitmap Grade_Mood_L => GetBitmap("Grade_Mood_L");
        internal static Bitmap Grade_Sentiment_Satisfied_L => GetBitmap("Grade_Sentiment_Satisfied_L");
        internal static Bitmap Grade_Smile_L => GetBitmap("Grade_Smile_L");
        internal static Bitmap Grade_Star1_L => GetBitmap("Grade_Star1_L");
        internal static Bitmap Grade_Star2_L => GetBitmap("Grade_Star2_L");
        internal static Bitmap Grade_Star3_L => GetBitmap("Grade_Star3_L");
        internal static Bitmap Grade_Star4_L => GetBitmap("Grade_Star4_L");
        internal static Bitmap Grade_Star5_L => GetBitmap("Grade_Star5_L");
        internal static Bitmap Grade_bland_L => GetBitmap("Grade_bland_L");
        internal static Bitmap LOGIN_SHOP_DEFAULT => GetBitmap("LOGIN_SHOP_DEFAULT");
        internal static Bitmap MAIN_ZONE_VIEW_CELL_ON => GetBitmap("MAIN_ZONE_VIEW_CELL_ON");
        internal static Bitmap MAIN_ZONE_VIEW_FREE => GetBitmap("MAIN_ZONE_VIEW_FREE");
        internal static Bitmap PC_SEAT_POSITION_BACK => GetBitmap("PC_SEAT_POSITION_BACK");
        internal static Bitmap PC_SEAT_POSITION_CLOSE => GetBitmap("PC_SEAT_POSITION_CLOSE");
        internal static Bitmap PC_SEAT_POSITION_SAVE => GetBitmap("PC_SEAT_POSITION_SAVE");
        internal static Bitmap PC_SEAT_POSITION_ZONE => GetBitmap("PC_SEAT_POSITION_ZONE");
        internal static Bitmap PC_SEAT_POSITION_ZONE_L => GetBitmap("PC_SEAT_POSITION_ZONE_L");
        internal static Bitmap PC_SEAT_POSITION_ZONE_M => GetBitmap("PC_SEAT_POSITION_ZONE_M");
        internal static Bitmap PC_SEAT_POSITION_ZONE_R => GetBitmap("PC_SEAT_POSITION_ZONE_R");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_L => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_L");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_M => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_M");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_R => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_R");
        internal static Bitmap TOPMENUBTN_CHARGE => GetBitmap("TOPMENUBTN_CHARGE");
        internal static Bitmap TOPMENUBTN_MEMBER => GetBitmap("TOPMENUBTN_MEMBER");
        internal static Bitmap TOPMENUBTN_PAYMENT => GetBitmap("TOPMENUBTN_PAYMENT");
        internal static Bitmap TOPMENUBTN_REPORT => GetBitmap("TOPMENUBTN_REPORT");
        internal static Bitmap TOPMENUBTN_SEEMORE => GetBitmap("TOPMENUBTN_SEEMORE");
        internal static Bitmap TOPMENUBTN_STORE => GetBitmap("TOPMENUBTN_STORE");
        internal static Bitmap ZONE_SETTING_CHECK_DEFAULT => GetBitmap("ZONE_SETTING_CHECK_DEFAULT");
        internal static Bitmap ZONE_SETTING_CHECK_HOVER => GetBitmap("ZONE_SETTING_CHECK_HOVER");
        internal static Bitmap ZONE_SETTING_CHECK_SELECT => GetBitmap("ZONE_SETTING_CHECK_SELECT");
    }
}
