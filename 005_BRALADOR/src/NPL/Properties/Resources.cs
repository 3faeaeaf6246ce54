using System.Drawing;

namespace NPL.Properties
{
    /// <summary>
    /// 메인 화면 메뉴, 구역, 버튼 이미지
    /// </summary>
    internal static class Resources
    {
        // BRALADOR/Properties/Resources/*.png, embedded as BRALADOR.Resources.이름.png (Resources.props)
        private static Bitmap GetBitmap(string name)
        {
            // A resource name that is not embedded gives a null stream here, and the Bitmap
            // constructor then throws, so a wrong name fails on the first read of its property.
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("BRALADOR.Resources." + name + ".png"))
            {
                using (var source = new Bitmap(stream))
                {
                    // A Bitmap read from a stream needs that stream to stay open for as long as
                    // the Bitmap lives. Copying it into a new Bitmap lets both the stream and the
                    // source be disposed here.
                    return new Bitmap(source);
                }
            }
        }

        /// <summary>
        /// Every read decodes the image again and returns a new Bitmap that the caller owns and
        /// should dispose, so two reads never give the same object. Read a property once and keep
        /// the result rather than reading it in a paint handler. Each string must match the
        /// embedded file name exactly, case included.
        /// </summary>
        internal static Bitmap ACTION_BTN_ADD_L => GetBitmap("ACTION_BTN_ADD_L");
        internal static Bitmap ACTION_BTN_ADD_M => GetBitmap("ACTION_BTN_ADD_M");
        internal static Bitmap ACTION_BTN_ADD_R => GetBitmap("ACTION_BTN_ADD_R");
        internal static Bitmap ACTION_BTN_L => GetBitmap("ACTION_BTN_L");
        internal static Bitmap ACTION_BTN_M => GetBitmap("ACTION_BTN_M");
        internal static Bitmap ACTION_BTN_R => GetBitmap("ACTION_BTN_R");
        internal static Bitmap ACTION_HAMBURGER => GetBitmap("ACTION_HAMBURGER");
        internal static Bitmap BOTTOM_LOG_BTN_CLOSE => GetBitmap("BOTTOM_LOG_BTN_CLOSE");
        internal static Bitmap BOTTOM_LOG_BTN_OPEN => GetBitmap("BOTTOM_LOG_BTN_OPEN");
        internal static Bitmap DETAIL_SPLITTER => GetBitmap("DETAIL_SPLITTER");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_C => GetBitmap("MAIN_ZONE_VIEW_BTN_C");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_L => GetBitmap("MAIN_ZONE_VIEW_BTN_L");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_R => GetBitmap("MAIN_ZONE_VIEW_BTN_R");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_SEL_C => GetBitmap("MAIN_ZONE_VIEW_BTN_SEL_C");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_SEL_L => GetBitmap("MAIN_ZONE_VIEW_BTN_SEL_L");
        internal static Bitmap MAIN_ZONE_VIEW_BTN_SEL_R => GetBitmap("MAIN_ZONE_VIEW_BTN_SEL_R");
        internal static Bitmap MAIN_ZONE_VIEW_C => GetBitmap("MAIN_ZONE_VIEW_C");
        internal static Bitmap MAIN_ZONE_VIEW_L => GetBitmap("MAIN_ZONE_VIEW_L");
        internal static Bitmap MAIN_ZONE_VIEW_R => GetBitmap("MAIN_ZONE_VIEW_R");
        internal static Bitmap PC_SEAT_POSITION_ZONE_L => GetBitmap("PC_SEAT_POSITION_ZONE_L");
        internal static Bitmap PC_SEAT_POSITION_ZONE_M => GetBitmap("PC_SEAT_POSITION_ZONE_M");
        internal static Bitmap PC_SEAT_POSITION_ZONE_R => GetBitmap("PC_SEAT_POSITION_ZONE_R");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_L => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_L");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_M => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_M");
        internal static Bitmap PC_SEAT_POSITION_ZONE_SELECT_R => GetBitmap("PC_SEAT_POSITION_ZONE_SELECT_R");
        internal static Bitmap TOPMENUBTN_CHARGE => GetBitmap("TOPMENUBTN_CHARGE");
        internal static Bitmap TOPMENUBTN_CHARGE_HOVER => GetBitmap("TOPMENUBTN_CHARGE_HOVER");
        internal static Bitmap TOPMENUBTN_CHARGE_SHOW => GetBitmap("TOPMENUBTN_CHARGE_SHOW");
        internal static Bitmap TOPMENUBTN_GOODS => GetBitmap("TOPMENUBTN_GOODS");
        internal static Bitmap TOPMENUBTN_GOODS_HOVER => GetBitmap("TOPMENUBTN_GOODS_HOVER");
        internal static Bitmap TOPMENUBTN_GOODS_SHOW => GetBitmap("TOPMENUBTN_GOODS_SHOW");
        internal static Bitmap TOPMENUBTN_MARKETING => GetBitmap("TOPMENUBTN_MARKETING");
        internal static Bitmap TOPMENUBTN_MARKETING_SHOW => GetBitmap("TOPMENUBTN_MARKETING_SHOW");
        internal static Bitmap TOPMENUBTN_MEMBER => GetBitmap("TOPMENUBTN_MEMBER");
        internal static Bitmap TOPMENUBTN_MEMBER_HOVER => GetBitmap("TOPMENUBTN_MEMBER_HOVER");
        internal static Bitmap TOPMENUBTN_MEMBER_SHOW => GetBitmap("TOPMENUBTN_MEMBER_SHOW");
        internal static Bitmap TOPMENUBTN_PAYMENT => GetBitmap("TOPMENUBTN_PAYMENT");
        internal static Bitmap TOPMENUBTN_PAYMENT_HOVER => GetBitmap("TOPMENUBTN_PAYMENT_HOVER");
        internal static Bitmap TOPMENUBTN_PAYMENT_SHOW => GetBitmap("TOPMENUBTN_PAYMENT_SHOW");
        internal static Bitmap TOPMENUBTN_REPORT => GetBitmap("TOPMENUBTN_REPORT");
        internal static Bitmap TOPMENUBTN_REPORT_HOVER => GetBitmap("TOPMENUBTN_REPORT_HOVER");
        internal static Bitmap TOPMENUBTN_REPORT_SHOW => GetBitmap("TOPMENUBTN_REPORT_SHOW");
        internal static Bitmap TOPMENUBTN_SEEMORE => GetBitmap("TOPMENUBTN_SEEMORE");
        internal static Bitmap TOPMENUBTN_SEEMORE_HOVER => GetBitmap("TOPMENUBTN_SEEMORE_HOVER");
        internal static Bitmap TOPMENUBTN_SEEMORE_SHOW => GetBitmap("TOPMENUBTN_SEEMORE_SHOW");
        internal static Bitmap TOPMENUBTN_STORE => GetBitmap("TOPMENUBTN_STORE");
        internal static Bitmap TOPMENUBTN_STORE_HOVER => GetBitmap("TOPMENUBTN_STORE_HOVER");
        internal static Bitmap TOPMENUBTN_STORE_SHOW => GetBitmap("TOPMENUBTN_STORE_SHOW");
    }
}
