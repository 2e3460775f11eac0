[assembly: global::Android.Runtime.ResourceDesignerAttribute("Edibles.Core.Resource", IsApplication=true)]
#pragma warning disable 1591

namespace Edibles.Core
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        public class Array
        {
            static Array()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Array()
            {
            }

            // aapt resource value: 0x7f050002
            public static int ca_language_array = 2131230722;

            // aapt resource value: 0x7f050000
            public static int country_array = 2131230720;

            // aapt resource value: 0x7f050001
            public static int us_language_array = 2131230721;
        }
        
        public class Attribute
        {
            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }

            // aapt resource value: 0x7f010000
            public static int accentColor = 2130771968;

            // aapt resource value: 0x7f010001
            public static int startActivityX = 2130771969;
        }

        public class Boolean
        {
            static Boolean()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Boolean()
            {
            }

            // aapt resource value: 0x7f080000
            public static int ga_autoActivityTracking = 2131034112;

            // aapt resource value: 0x7f080001
            public static int ga_debug = 2131034113;

            // aapt resource value: 0x7f080002
            public static int ga_reportUncaughtExceptions = 2131034114;
        }
        
        public class Color
        {
            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }

            // aapt resource value: 0x7f060000
            public static int blue = 2131165184;

            // aapt resource value: 0x7f060001
            public static int green = 2131165185;

            // aapt resource value: 0x7f060002
            public static int grey = 2131165186;

            // aapt resource value: 0x7f060003
            public static int orange = 2131165187;

            // aapt resource value: 0x7f060004
            public static int orange_fade = 2131165188;

            // aapt resource value: 0x7f060005
            public static int transparent_white = 2131165189;
        }
        
        public class Drawable
        {
            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }

            // aapt resource value: 0x7f020000
            public static int background_button = 2130837504;

            // aapt resource value: 0x7f020001
            public static int background_header = 2130837505;

            // aapt resource value: 0x7f020002
            public static int background_settings_indent = 2130837506;

            // aapt resource value: 0x7f020003
            public static int bg_pv = 2130837507;

            // aapt resource value: 0x7f020004
            public static int gradient_activities_edibles_header = 2130837508;

            // aapt resource value: 0x7f020005
            public static int icon = 2130837509;

            // aapt resource value: 0x7f020006
            public static int image_beverages = 2130837510;

            // aapt resource value: 0x7f020007
            public static int image_check_mark = 2130837511;

            // aapt resource value: 0x7f020008
            public static int image_edibles_collection = 2130837512;

            // aapt resource value: 0x7f020009
            public static int image_extras = 2130837513;

            // aapt resource value: 0x7f02000a
            public static int image_food = 2130837514;

            // aapt resource value: 0x7f02000b
            public static int image_graph_icon = 2130837515;

            // aapt resource value: 0x7f02000c
            public static int image_home = 2130837516;

            // aapt resource value: 0x7f02000d
            public static int image_icon_amwayreg_logo = 2130837517;

            // aapt resource value: 0x7f02000e
            public static int image_icon_document = 2130837518;

            // aapt resource value: 0x7f02000f
            public static int image_icon_the_edibles = 2130837519;

            // aapt resource value: 0x7f020010
            public static int image_icon_the_video = 2130837520;

            // aapt resource value: 0x7f020011
            public static int image_icon_wia_video = 2130837521;

            // aapt resource value: 0x7f020012
            public static int image_info = 2130837522;

            // aapt resource value: 0x7f020013
            public static int image_minus = 2130837523;

            // aapt resource value: 0x7f020014
            public static int image_missing_details = 2130837524;

            // aapt resource value: 0x7f020015
            public static int image_missing_thumb = 2130837525;

            // aapt resource value: 0x7f020016
            public static int image_nutrition_fpo = 2130837526;

            // aapt resource value: 0x7f020017
            public static int image_plus = 2130837527;

            // aapt resource value: 0x7f020018
            public static int image_refresh = 2130837528;

            // aapt resource value: 0x7f020019
            public static int image_settings = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public static int image_title = 2130837530;

            // aapt resource value: 0x7f02001b
            public static int img_check_mark = 2130837531;

            // aapt resource value: 0x7f02001c
            public static int login_title = 2130837532;

            // aapt resource value: 0x7f02001d
            public static int selectable_background = 2130837533;

            // aapt resource value: 0x7f02001e
            public static int shape_visual_closed_circle = 2130837534;

            // aapt resource value: 0x7f02001f
            public static int shape_visual_open_circle = 2130837535;

            // aapt resource value: 0x7f020020
            public static int theme_thumb_blue = 2130837536;

            // aapt resource value: 0x7f020021
            public static int theme_thumb_chocolate = 2130837537;

            // aapt resource value: 0x7f020022
            public static int theme_thumb_emerald = 2130837538;

            // aapt resource value: 0x7f020023
            public static int theme_thumb_green = 2130837539;

            // aapt resource value: 0x7f020024
            public static int theme_thumb_orange = 2130837540;

            // aapt resource value: 0x7f020025
            public static int theme_thumb_pink = 2130837541;

            // aapt resource value: 0x7f020026
            public static int theme_thumb_purple = 2130837542;

            // aapt resource value: 0x7f020027
            public static int theme_thumb_red = 2130837543;

            // aapt resource value: 0x7f020028
            public static int theme_thumb_smoke = 2130837544;
        }
        
        public class Id
        {
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }

            // aapt resource value: 0x7f0b007f
            public static int action_next = 2131427455;

            // aapt resource value: 0x7f0b0080
            public static int action_reset = 2131427456;

            // aapt resource value: 0x7f0b0081
            public static int action_startover = 2131427457;

            // aapt resource value: 0x7f0b0045
            public static int activities_elmedex_register = 2131427397;

            // aapt resource value: 0x7f0b0005
            public static int activities_categories_products_container = 2131427333;

            // aapt resource value: 0x7f0b0004
            public static int activities_categories_scroll = 2131427332;

            // aapt resource value: 0x7f0b0000
            public static int activities_categories_tabs = 2131427328;

            // aapt resource value: 0x7f0b0002
            public static int activities_categories_tabs_beverages = 2131427330;

            // aapt resource value: 0x7f0b0003
            public static int activities_categories_tabs_extras = 2131427331;

            // aapt resource value: 0x7f0b0001
            public static int activities_categories_tabs_food = 2131427329;

            // aapt resource value: 0x7f0b0007
            public static int activities_customers_earnings = 2131427335;

            // aapt resource value: 0x7f0b0006
            public static int activities_customers_picker = 2131427334;

            // aapt resource value: 0x7f0b0009
            public static int activities_customers_pv = 2131427337;

            // aapt resource value: 0x7f0b0008
            public static int activities_customers_pvBG = 2131427336;

            // aapt resource value: 0x7f0b000b
            public static int activities_days_cost = 2131427339;

            // aapt resource value: 0x7f0b000a
            public static int activities_days_picker = 2131427338;

            // aapt resource value: 0x7f0b000d
            public static int activities_days_pv = 2131427341;

            // aapt resource value: 0x7f0b000c
            public static int activities_days_pvBG = 2131427340;

            // aapt resource value: 0x7f0b0011
            public static int activities_duplicatethem_earnings = 2131427345;

            // aapt resource value: 0x7f0b0010
            public static int activities_duplicatethem_picker = 2131427344;

            // aapt resource value: 0x7f0b0013
            public static int activities_duplicatethem_pv = 2131427347;

            // aapt resource value: 0x7f0b0012
            public static int activities_duplicatethem_pvBG = 2131427346;

            // aapt resource value: 0x7f0b000e
            public static int activities_duplicatethem_singleEarning = 2131427342;

            // aapt resource value: 0x7f0b000f
            public static int activities_duplicatethem_visual = 2131427343;

            // aapt resource value: 0x7f0b0017
            public static int activities_duplicateyou_earnings = 2131427351;

            // aapt resource value: 0x7f0b0016
            public static int activities_duplicateyou_picker = 2131427350;

            // aapt resource value: 0x7f0b0019
            public static int activities_duplicateyou_pv = 2131427353;

            // aapt resource value: 0x7f0b0018
            public static int activities_duplicateyou_pvBG = 2131427352;

            // aapt resource value: 0x7f0b0014
            public static int activities_duplicateyou_singleEarning = 2131427348;

            // aapt resource value: 0x7f0b0015
            public static int activities_duplicateyou_visual = 2131427349;

            // aapt resource value: 0x7f0b001c
            public static int activities_edibles_beverages = 2131427356;

            // aapt resource value: 0x7f0b001d
            public static int activities_edibles_extras = 2131427357;

            // aapt resource value: 0x7f0b001b
            public static int activities_edibles_food = 2131427355;

            // aapt resource value: 0x7f0b001a
            public static int activities_edibles_home = 2131427354;

            // aapt resource value: 0x7f0b0023
            public static int activities_nutrition_image = 2131427363;

            // aapt resource value: 0x7f0b0025
            public static int activities_nutrition_ingredients = 2131427365;

            // aapt resource value: 0x7f0b0024
            public static int activities_nutrition_name = 2131427364;

            // aapt resource value: 0x7f0b0026
            public static int activities_productlist_list = 2131427366;

            // aapt resource value: 0x7f0b0034
            public static int activities_settings_backgrounds = 2131427380;

            // aapt resource value: 0x7f0b0029
            public static int activities_settings_ca = 2131427369;

            // aapt resource value: 0x7f0b0027
            public static int activities_settings_countries = 2131427367;

            // aapt resource value: 0x7f0b002b
            public static int activities_settings_en = 2131427371;

            // aapt resource value: 0x7f0b002c
            public static int activities_settings_es = 2131427372;

            // aapt resource value: 0x7f0b002d
            public static int activities_settings_fr = 2131427373;

            // aapt resource value: 0x7f0b002f
            public static int activities_settings_ibo = 2131427375;

            // aapt resource value: 0x7f0b0032
            public static int activities_settings_is_ibo_training = 2131427378;

            // aapt resource value: 0x7f0b002a
            public static int activities_settings_languages = 2131427370;

            // aapt resource value: 0x7f0b002e
            public static int activities_settings_prices = 2131427374;

            // aapt resource value: 0x7f0b0033
            public static int activities_settings_retail = 2131427379;

            // aapt resource value: 0x7f0b0030
            public static int activities_settings_show_pv = 2131427376;

            // aapt resource value: 0x7f0b0031
            public static int activities_settings_show_retail_markup = 2131427377;

            // aapt resource value: 0x7f0b0028
            public static int activities_settings_us = 2131427368;

            // aapt resource value: 0x7f0b0039
            public static int activities_sku_cost = 2131427385;

            // aapt resource value: 0x7f0b0035
            public static int activities_sku_image = 2131427381;

            // aapt resource value: 0x7f0b003b
            public static int activities_sku_info = 2131427387;

            // aapt resource value: 0x7f0b003c
            public static int activities_sku_minus = 2131427388;

            // aapt resource value: 0x7f0b0036
            public static int activities_sku_name = 2131427382;

            // aapt resource value: 0x7f0b0037
            public static int activities_sku_packaging = 2131427383;

            // aapt resource value: 0x7f0b003e
            public static int activities_sku_plus = 2131427390;

            // aapt resource value: 0x7f0b003f
            public static int activities_sku_pricePerDay = 2131427391;

            // aapt resource value: 0x7f0b0038
            public static int activities_sku_pvbv = 2131427384;

            // aapt resource value: 0x7f0b003d
            public static int activities_sku_quantity = 2131427389;

            // aapt resource value: 0x7f0b003a
            public static int activities_sku_useCost = 2131427386;

            // aapt resource value: 0x7f0b0042
            public static int activities_start_edibles = 2131427394;

            // aapt resource value: 0x7f0b0040
            public static int activities_start_settings = 2131427392;

            // aapt resource value: 0x7f0b0044
            public static int activities_start_video = 2131427396;

            // aapt resource value: 0x7f0b0043
            public static int activities_start_wia_video = 2131427395;

            // aapt resource value: 0x7f0b0041
            public static int activities_start_x = 2131427393;

            // aapt resource value: 0x7f0b004d
            public static int activities_summary_customers_consume = 2131427405;

            // aapt resource value: 0x7f0b0050
            public static int activities_summary_customers_daily_retail = 2131427408;

            // aapt resource value: 0x7f0b004f
            public static int activities_summary_customers_days_per_month = 2131427407;

            // aapt resource value: 0x7f0b0052
            public static int activities_summary_customers_dollars_you_earn = 2131427410;

            // aapt resource value: 0x7f0b0051
            public static int activities_summary_customers_monthly_retail = 2131427409;

            // aapt resource value: 0x7f0b004e
            public static int activities_summary_customers_products_per_day = 2131427406;

            // aapt resource value: 0x7f0b0053
            public static int activities_summary_customers_pv_you_earn = 2131427411;

            // aapt resource value: 0x7f0b0048
            public static int activities_summary_daily_cost = 2131427400;

            // aapt resource value: 0x7f0b004b
            public static int activities_summary_daily_pv = 2131427403;

            // aapt resource value: 0x7f0b0047
            public static int activities_summary_days_per_month = 2131427399;

            // aapt resource value: 0x7f0b0057
            public static int activities_summary_depth_body = 2131427415;

            // aapt resource value: 0x7f0b0058
            public static int activities_summary_depth_dollars_you_earn = 2131427416;

            // aapt resource value: 0x7f0b0059
            public static int activities_summary_depth_pv_you_earn = 2131427417;

            // aapt resource value: 0x7f0b0049
            public static int activities_summary_monthly_cost = 2131427401;

            // aapt resource value: 0x7f0b004c
            public static int activities_summary_monthly_pv = 2131427404;

            // aapt resource value: 0x7f0b0046
            public static int activities_summary_products_per_day = 2131427398;

            // aapt resource value: 0x7f0b0054
            public static int activities_summary_width_body = 2131427412;

            // aapt resource value: 0x7f0b0055
            public static int activities_summary_width_dollars_you_earn = 2131427413;

            // aapt resource value: 0x7f0b0056
            public static int activities_summary_width_pv_you_earn = 2131427414;

            // aapt resource value: 0x7f0b005a
            public static int activities_themes_container = 2131427418;

            // aapt resource value: 0x7f0b005c
            public static int activities_video_busy = 2131427420;

            // aapt resource value: 0x7f0b005b
            public static int activities_video_view = 2131427419;

            // aapt resource value: 0x7f0b005f
            public static int activities_visual_customers = 2131427423;

            // aapt resource value: 0x7f0b0061
            public static int activities_visual_depth_display = 2131427425;

            // aapt resource value: 0x7f0b0062
            public static int activities_visual_depth_legs = 2131427426;

            // aapt resource value: 0x7f0b0063
            public static int activities_visual_depth_text = 2131427427;

            // aapt resource value: 0x7f0b005d
            public static int activities_visual_earnings = 2131427421;

            // aapt resource value: 0x7f0b005e
            public static int activities_visual_pv = 2131427422;

            // aapt resource value: 0x7f0b0060
            public static int activities_visual_width_legs = 2131427424;

            // aapt resource value: 0x7f0b004a
            public static int activity_summary_generates_pv = 2131427402;

            // aapt resource value: 0x7f0b0022
            public static int btnLogin = 2131427362;

            // aapt resource value: 0x7f0b0065
            public static int dialog_disclosure_body = 2131427429;

            // aapt resource value: 0x7f0b0064
            public static int dialog_disclosure_title = 2131427428;

            // aapt resource value: 0x7f0b0067
            public static int dialog_error_body = 2131427431;

            // aapt resource value: 0x7f0b0066
            public static int dialog_error_title = 2131427430;

            // aapt resource value: 0x7f0b0068
            public static int fragments_backgrounddisplay_background = 2131427432;

            // aapt resource value: 0x7f0b0069
            public static int fragments_backgrounddisplay_is_selected = 2131427433;

            // aapt resource value: 0x7f0b006a
            public static int fragments_backgroundrow_container = 2131427434;

            // aapt resource value: 0x7f0b0020
            public static int login_country = 2131427360;

            // aapt resource value: 0x7f0b0021
            public static int login_language = 2131427361;

            // aapt resource value: 0x7f0b001f
            public static int password = 2131427359;

            // aapt resource value: 0x7f0b006c
            public static int row_productlist_cost = 2131427436;

            // aapt resource value: 0x7f0b006b
            public static int row_productlist_name = 2131427435;

            // aapt resource value: 0x7f0b001e
            public static int userID = 2131427358;

            // aapt resource value: 0x7f0b0070
            public static int view_productsummary_costPerDay = 2131427440;

            // aapt resource value: 0x7f0b006d
            public static int view_productsummary_image = 2131427437;

            // aapt resource value: 0x7f0b0071
            public static int view_productsummary_minus = 2131427441;

            // aapt resource value: 0x7f0b006e
            public static int view_productsummary_name = 2131427438;

            // aapt resource value: 0x7f0b006f
            public static int view_productsummary_packaging = 2131427439;

            // aapt resource value: 0x7f0b0073
            public static int view_productsummary_plus = 2131427443;

            // aapt resource value: 0x7f0b0072
            public static int view_productsummary_quantity = 2131427442;

            // aapt resource value: 0x7f0b0074
            public static int view_subcategory_name = 2131427444;

            // aapt resource value: 0x7f0b0075
            public static int view_subcategory_price = 2131427445;

            // aapt resource value: 0x7f0b0077
            public static int view_subcategory_products = 2131427447;

            // aapt resource value: 0x7f0b0076
            public static int view_subcategory_pv = 2131427446;

            // aapt resource value: 0x7f0b007b
            public static int view_subheader_dailyTotal = 2131427451;

            // aapt resource value: 0x7f0b0078
            public static int view_subheader_dailyTotalLabel = 2131427448;

            // aapt resource value: 0x7f0b007a
            public static int view_subheader_pv = 2131427450;

            // aapt resource value: 0x7f0b0079
            public static int view_subheader_pvBG = 2131427449;

            // aapt resource value: 0x7f0b007d
            public static int view_theme_is_selected = 2131427453;

            // aapt resource value: 0x7f0b007c
            public static int view_theme_thumb = 2131427452;

            // aapt resource value: 0x7f0b007e
            public static int view_visual_leg_line = 2131427454;
        }

        public class Integer
        {
            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }

            // aapt resource value: 0x7f090000
            public static int ga_dispatchPeriod = 2131099648;
        }
        
        public class Layout
        {
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }

            // aapt resource value: 0x7f030000
            public static int Activities_Categories = 2130903040;

            // aapt resource value: 0x7f030001
            public static int Activities_Customers = 2130903041;

            // aapt resource value: 0x7f030002
            public static int Activities_Days = 2130903042;

            // aapt resource value: 0x7f030003
            public static int Activities_DuplicateThem = 2130903043;

            // aapt resource value: 0x7f030004
            public static int Activities_DuplicateYou = 2130903044;

            // aapt resource value: 0x7f030005
            public static int Activities_Edibles = 2130903045;

            // aapt resource value: 0x7f030006
            public static int Activities_Login = 2130903046;

            // aapt resource value: 0x7f030007
            public static int Activities_Nutrition = 2130903047;

            // aapt resource value: 0x7f030008
            public static int Activities_ProductList = 2130903048;

            // aapt resource value: 0x7f030009
            public static int Activities_Settings = 2130903049;

            // aapt resource value: 0x7f03000a
            public static int Activities_Sku = 2130903050;

            // aapt resource value: 0x7f03000b
            public static int Activities_Start = 2130903051;

            // aapt resource value: 0x7f03000c
            public static int Activities_Summary = 2130903052;

            // aapt resource value: 0x7f03000d
            public static int Activities_Themes = 2130903053;

            // aapt resource value: 0x7f03000e
            public static int Activities_Video = 2130903054;

            // aapt resource value: 0x7f03000f
            public static int Activities_Visual = 2130903055;

            // aapt resource value: 0x7f030010
            public static int Dialog_Disclosure = 2130903056;

            // aapt resource value: 0x7f030011
            public static int Dialog_Disclosure_PV = 2130903057;

            // aapt resource value: 0x7f030012
            public static int Dialog_Error = 2130903058;

            // aapt resource value: 0x7f030013
            public static int Fragments_BackgroundDisplay = 2130903059;

            // aapt resource value: 0x7f030014
            public static int Fragments_BackgroundRow = 2130903060;

            // aapt resource value: 0x7f030015
            public static int Row_ProductList = 2130903061;

            // aapt resource value: 0x7f030016
            public static int View_ProductSummary = 2130903062;

            // aapt resource value: 0x7f030017
            public static int View_SubCategory = 2130903063;

            // aapt resource value: 0x7f030018
            public static int View_SubHeader = 2130903064;

            // aapt resource value: 0x7f030019
            public static int View_Theme = 2130903065;

            // aapt resource value: 0x7f03001a
            public static int View_VisualLeg = 2130903066;
        }
        
        public class Menu
        {
            static Menu()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Menu()
            {
            }

            // aapt resource value: 0x7f0a0000
            public static int menu_categories = 2131361792;

            // aapt resource value: 0x7f0a0001
            public static int menu_standard = 2131361793;

            // aapt resource value: 0x7f0a0002
            public static int menu_startover = 2131361794;
        }

        public class String
        {
            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }

            // aapt resource value: 0x7f04001d
            public static int act_customers_question = 2130968605;

            // aapt resource value: 0x7f04001e
            public static int act_customers_spinner_label = 2130968606;

            // aapt resource value: 0x7f040020
            public static int act_days_question = 2130968608;

            // aapt resource value: 0x7f040021
            public static int act_days_spinner_label = 2130968609;

            // aapt resource value: 0x7f040022
            public static int act_days_your_monthly_cost = 2130968610;

            // aapt resource value: 0x7f04002e
            public static int act_duplicatethem_depth = 2130968622;

            // aapt resource value: 0x7f04002d
            public static int act_duplicatethem_question = 2130968621;

            // aapt resource value: 0x7f04002f
            public static int act_duplicatethem_spinner_label = 2130968623;

            // aapt resource value: 0x7f040031
            public static int act_duplicateyou_question = 2130968625;

            // aapt resource value: 0x7f040033
            public static int act_duplicateyou_spinner_label = 2130968627;

            // aapt resource value: 0x7f040032
            public static int act_duplicateyou_width = 2130968626;

            // aapt resource value: 0x7f040040
            public static int act_sku_daily_consumption = 2130968640;

            // aapt resource value: 0x7f040041
            public static int act_sku_price_per_day = 2130968641;

            // aapt resource value: 0x7f040042
            public static int act_start_subtitle = 2130968642;

            // aapt resource value: 0x7f04004a
            public static int act_summary_consume = 2130968650;

            // aapt resource value: 0x7f04004d
            public static int act_summary_customers_consume = 2130968653;

            // aapt resource value: 0x7f040047
            public static int act_summary_customers_header = 2130968647;

            // aapt resource value: 0x7f04004e
            public static int act_summary_customers_suggested_retail = 2130968654;

            // aapt resource value: 0x7f040051
            public static int act_summary_days_per_month = 2130968657;

            // aapt resource value: 0x7f040050
            public static int act_summary_depth_body = 2130968656;

            // aapt resource value: 0x7f040049
            public static int act_summary_depth_header = 2130968649;

            // aapt resource value: 0x7f040053
            public static int act_summary_dollars_per_month = 2130968659;

            // aapt resource value: 0x7f040052
            public static int act_summary_products_per_day = 2130968658;

            // aapt resource value: 0x7f040054
            public static int act_summary_pv_per_day = 2130968660;

            // aapt resource value: 0x7f040055
            public static int act_summary_pv_per_month = 2130968661;

            // aapt resource value: 0x7f04004b
            public static int act_summary_the_product_cost = 2130968651;

            // aapt resource value: 0x7f04004c
            public static int act_summary_the_product_generates = 2130968652;

            // aapt resource value: 0x7f04004f
            public static int act_summary_width_body = 2130968655;

            // aapt resource value: 0x7f040048
            public static int act_summary_width_header = 2130968648;

            // aapt resource value: 0x7f040056
            public static int act_summary_you_earn = 2130968662;

            // aapt resource value: 0x7f040046
            public static int act_summary_you_header = 2130968646;

            // aapt resource value: 0x7f04005b
            public static int act_visual_customers = 2130968667;

            // aapt resource value: 0x7f04005c
            public static int act_visual_depth_applies_to_each = 2130968668;

            // aapt resource value: 0x7f04005d
            public static int act_visual_depth_occurs_in_any_combination = 2130968669;

            // aapt resource value: 0x7f04005e
            public static int act_visual_earnings_per_month = 2130968670;

            // aapt resource value: 0x7f04005f
            public static int act_visual_pv_per_month = 2130968671;

            // aapt resource value: 0x7f040008
            public static int alert_customers_retail_volume = 2130968584;

            // aapt resource value: 0x7f040007
            public static int alert_customers_volume = 2130968583;

            // aapt resource value: 0x7f040006
            public static int alert_days_volume = 2130968582;

            // aapt resource value: 0x7f04000a
            public static int alert_depth_total_volume = 2130968586;

            // aapt resource value: 0x7f040009
            public static int alert_depth_volume = 2130968585;

            // aapt resource value: 0x7f040004
            public static int alert_ibo_training_mode = 2130968580;

            // aapt resource value: 0x7f040036
            public static int alert_login_error_title = 2130968630;

            // aapt resource value: 0x7f040005
            public static int alert_products_volume = 2130968581;

            // aapt resource value: 0x7f040003
            public static int alert_title_ibo_training_mode = 2130968579;

            // aapt resource value: 0x7f040002
            public static int alert_title_not_enough_retail = 2130968578;

            // aapt resource value: 0x7f040001
            public static int alert_title_too_much_volume = 2130968577;

            // aapt resource value: 0x7f040016
            public static int ca_URL = 2130968598;

            // aapt resource value: 0x7f04001b
            public static int ca_register_url = 2130968603;

            // aapt resource value: 0x7f04000f
            public static int caen_brightcove_playlistID = 2130968591;

            // aapt resource value: 0x7f040013
            public static int caen_wia_brightcove_playlistID = 2130968595;

            // aapt resource value: 0x7f040010
            public static int cafr_brightcove_playlistID = 2130968592;

            // aapt resource value: 0x7f040014
            public static int cafr_wia_brightcove_playlistID = 2130968596;

            // aapt resource value: 0x7f04003a
            public static int country_prompt = 2130968634;

            // aapt resource value: 0x7f040028
            public static int dialog_disclosure_pv_10000_pv = 2130968616;

            // aapt resource value: 0x7f040029
            public static int dialog_disclosure_pv_20000_pv = 2130968617;

            // aapt resource value: 0x7f04002a
            public static int dialog_disclosure_pv_30000_pv = 2130968618;

            // aapt resource value: 0x7f040026
            public static int dialog_disclosure_pv_5000_pv = 2130968614;

            // aapt resource value: 0x7f04002b
            public static int dialog_disclosure_pv_75000_pv = 2130968619;

            // aapt resource value: 0x7f040027
            public static int dialog_disclosure_pv_7500_pv = 2130968615;

            // aapt resource value: 0x7f040025
            public static int dialog_disclosure_pv_approx_percent = 2130968613;

            // aapt resource value: 0x7f040023
            public static int dialog_disclosure_pv_header = 2130968611;

            // aapt resource value: 0x7f040024
            public static int dialog_disclosure_pv_monthly_pv_level = 2130968612;

            // aapt resource value: 0x7f040035
            public static int error_videoBody = 2130968629;

            // aapt resource value: 0x7f040034
            public static int error_videoTitle = 2130968628;

            // aapt resource value: 0x7f040000
            public static int ga_trackingId = 2130968576;

            // aapt resource value: 0x7f040071
            public static int general_elmedex_disclosure = 2130968689;

            // aapt resource value: 0x7f040070
            public static int general_elmedex_footer_disclosure_ca = 2130968688;

            // aapt resource value: 0x7f04006f
            public static int general_elmedex_footer_disclosure_us = 2130968687;

            // aapt resource value: 0x7f040060
            public static int general_beverages = 2130968672;

            // aapt resource value: 0x7f04000c
            public static int general_brightcove_token = 2130968588;

            // aapt resource value: 0x7f040061
            public static int general_depth = 2130968673;

            // aapt resource value: 0x7f040062
            public static int general_disclosure = 2130968674;

            // aapt resource value: 0x7f040063
            public static int general_earn_per_month = 2130968675;

            // aapt resource value: 0x7f040064
            public static int general_extras = 2130968676;

            // aapt resource value: 0x7f040065
            public static int general_food = 2130968677;

            // aapt resource value: 0x7f040066
            public static int general_monthly_total_pv = 2130968678;

            // aapt resource value: 0x7f040067
            public static int general_next = 2130968679;

            // aapt resource value: 0x7f040068
            public static int general_per_day = 2130968680;

            // aapt resource value: 0x7f040069
            public static int general_per_use = 2130968681;

            // aapt resource value: 0x7f04006a
            public static int general_reset = 2130968682;

            // aapt resource value: 0x7f04006b
            public static int general_start_over = 2130968683;

            // aapt resource value: 0x7f04006c
            public static int general_width = 2130968684;

            // aapt resource value: 0x7f04006d
            public static int general_you = 2130968685;

            // aapt resource value: 0x7f04006e
            public static int general_your_monthly_earnings = 2130968686;

            // aapt resource value: 0x7f04003b
            public static int language_prompt = 2130968635;

            // aapt resource value: 0x7f040039
            public static int login = 2130968633;

            // aapt resource value: 0x7f040017
            public static int login_parm_app_name = 2130968599;

            // aapt resource value: 0x7f040018
            public static int login_parm_language_code = 2130968600;

            // aapt resource value: 0x7f040019
            public static int login_parm_version = 2130968601;

            // aapt resource value: 0x7f040038
            public static int password = 2130968632;

            // aapt resource value: 0x7f04000b
            public static int title_categories = 2130968587;

            // aapt resource value: 0x7f04001c
            public static int title_customers = 2130968604;

            // aapt resource value: 0x7f04001f
            public static int title_days = 2130968607;

            // aapt resource value: 0x7f04002c
            public static int title_duplicatethem = 2130968620;

            // aapt resource value: 0x7f040030
            public static int title_duplicateyou = 2130968624;

            // aapt resource value: 0x7f04003c
            public static int title_nutrition = 2130968636;

            // aapt resource value: 0x7f04003d
            public static int title_productlist = 2130968637;

            // aapt resource value: 0x7f04003e
            public static int title_settings = 2130968638;

            // aapt resource value: 0x7f04003f
            public static int title_sku = 2130968639;

            // aapt resource value: 0x7f040045
            public static int title_summary = 2130968645;

            // aapt resource value: 0x7f040057
            public static int title_themes = 2130968663;

            // aapt resource value: 0x7f040058
            public static int title_video = 2130968664;

            // aapt resource value: 0x7f04005a
            public static int title_visual = 2130968666;

            // aapt resource value: 0x7f040059
            public static int title_wia_video = 2130968665;

            // aapt resource value: 0x7f040015
            public static int us_URL = 2130968597;

            // aapt resource value: 0x7f04001a
            public static int us_register_url = 2130968602;

            // aapt resource value: 0x7f04000d
            public static int usen_brightcove_playlistID = 2130968589;

            // aapt resource value: 0x7f040011
            public static int usen_wia_brightcove_playlistID = 2130968593;

            // aapt resource value: 0x7f040037
            public static int userID = 2130968631;

            // aapt resource value: 0x7f04000e
            public static int uses_brightcove_playlistID = 2130968590;

            // aapt resource value: 0x7f040012
            public static int uses_wia_brightcove_playlistID = 2130968594;

            // aapt resource value: 0x7f040044
            public static int view_subheader_daily_suggested_retail = 2130968644;

            // aapt resource value: 0x7f040043
            public static int view_subheader_daily_total = 2130968643;
        }

        public class Style
        {
            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }

            // aapt resource value: 0x7f0c0000
            public static int Background_Dark = 2131296256;

            // aapt resource value: 0x7f0c0001
            public static int Background_Darkish = 2131296257;

            // aapt resource value: 0x7f0c0002
            public static int Background_Light = 2131296258;

            // aapt resource value: 0x7f0c0003
            public static int Background_Lighter = 2131296259;

            // aapt resource value: 0x7f0c0004
            public static int Background_Transparent = 2131296260;

            // aapt resource value: 0x7f0c0006
            public static int Button_Edibles = 2131296262;

            // aapt resource value: 0x7f0c000b
            public static int Footer_Disclosure = 2131296267;

            // aapt resource value: 0x7f0c0008
            public static int Footer_Earnings = 2131296264;

            // aapt resource value: 0x7f0c0009
            public static int Footer_Earnings_Text = 2131296265;

            // aapt resource value: 0x7f0c000a
            public static int Footer_Light = 2131296266;

            // aapt resource value: 0x7f0c000c
            public static int Header = 2131296268;

            // aapt resource value: 0x7f0c000e
            public static int Header_Next = 2131296270;

            // aapt resource value: 0x7f0c000d
            public static int Header_Title = 2131296269;

            // aapt resource value: 0x7f0c000f
            public static int Settings = 2131296271;

            // aapt resource value: 0x7f0c0011
            public static int Settings_CheckedTextView = 2131296273;

            // aapt resource value: 0x7f0c0010
            public static int Settings_Indent = 2131296272;

            // aapt resource value: 0x7f0c0012
            public static int Settings_RadioButton = 2131296274;

            // aapt resource value: 0x7f0c0013
            public static int Settings_RadioGroup = 2131296275;

            // aapt resource value: 0x7f0c0014
            public static int Settings_Title = 2131296276;

            // aapt resource value: 0x7f0c0019
            public static int Text_Large = 2131296281;

            // aapt resource value: 0x7f0c001a
            public static int Text_Largish = 2131296282;

            // aapt resource value: 0x7f0c0007
            public static int Text_Shadow = 2131296263;

            // aapt resource value: 0x7f0c0018
            public static int Text_SubText = 2131296280;

            // aapt resource value: 0x7f0c0016
            public static int Text_SubTitle = 2131296278;

            // aapt resource value: 0x7f0c0015
            public static int Text_Title = 2131296277;

            // aapt resource value: 0x7f0c0017
            public static int Text_TitleLite = 2131296279;

            // aapt resource value: 0x7f0c001b
            public static int Theme_Edibles = 2131296283;

            // aapt resource value: 0x7f0c001c
            public static int Theme_Edibles_Blue = 2131296284;

            // aapt resource value: 0x7f0c001d
            public static int Theme_Edibles_Chocolate = 2131296285;

            // aapt resource value: 0x7f0c001e
            public static int Theme_Edibles_Emerald = 2131296286;

            // aapt resource value: 0x7f0c001f
            public static int Theme_Edibles_Green = 2131296287;

            // aapt resource value: 0x7f0c0020
            public static int Theme_Edibles_Orange = 2131296288;

            // aapt resource value: 0x7f0c0021
            public static int Theme_Edibles_Pink = 2131296289;

            // aapt resource value: 0x7f0c0022
            public static int Theme_Edibles_Purple = 2131296290;

            // aapt resource value: 0x7f0c0023
            public static int Theme_Edibles_Red = 2131296291;

            // aapt resource value: 0x7f0c0024
            public static int Theme_Edibles_Smoke = 2131296292;

            // aapt resource value: 0x7f0c0005
            public static int Theme_Splash = 2131296261;
        }
        
    }
}
#pragma warning restore 1591
