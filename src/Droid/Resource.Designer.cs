#pragma warning disable 1591

namespace MobileTH.Droid {
	
	
	/// <summary>
	///  Fake resource name this file exists solely to make the solution load up in the designer.
	///  This file can be safely deleted, and will be recreated if it is.
	///  Developers should treat this file as read only.
	///  
	///  It may be helpful to also know that this resource file, like the build constant MonoAndroidResourcePrefix
	///  is only "looked at" if there is no R.cs. If an R.cs is present in a project and the build configuration
	///  is "Release" this file is IGNORED regardless of whether or not a resource file exists in a project.
	///  
	///  this file will be listed as a compilation item in project so that it is overwritten
	///  under "Debug" configurations, but not when compiled in a "Release" build.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
	public class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::Gcm.Client.Resource.String.library_name = global::MobileTH.Droid.Resource.String.library_name;
		}
		
		public class Attribute {
			
			public const int alpha = 2130771968;
			
			public const int font = 2130771969;
			
			public const int fontProviderAuthority = 2130771970;
			
			public const int fontProviderCerts = 2130771971;
			
			public const int fontProviderFetchStrategy = 2130771972;
			
			public const int fontProviderFetchTimeout = 2130771973;
			
			public const int fontProviderPackage = 2130771974;
			
			public const int fontProviderQuery = 2130771975;
			
			public const int fontProviderSystemFontFamily = 2130771976;
			
			public const int fontStyle = 2130771977;
			
			public const int fontVariationSettings = 2130771978;
			
			public const int fontWeight = 2130771979;
			
			public const int nestedScrollViewStyle = 2130771980;
			
			public const int queryPatterns = 2130771981;
			
			public const int shortcutMatchRequired = 2130771982;
			
			public const int ttcIndex = 2130771983;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			public const int androidx_core_ripple_material_light = 2130837504;
			
			public const int androidx_core_secondary_text_default_material_light = 2130837505;
			
			public const int notification_action_color_filter = 2130837506;
			
			public const int notification_icon_bg_color = 2130837507;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			public const int compat_button_inset_horizontal_material = 2130903040;
			
			public const int compat_button_inset_vertical_material = 2130903041;
			
			public const int compat_button_padding_horizontal_material = 2130903042;
			
			public const int compat_button_padding_vertical_material = 2130903043;
			
			public const int compat_control_corner_material = 2130903044;
			
			public const int compat_notification_large_icon_max_height = 2130903045;
			
			public const int compat_notification_large_icon_max_width = 2130903046;
			
			public const int notification_action_icon_size = 2130903047;
			
			public const int notification_action_text_size = 2130903048;
			
			public const int notification_big_circle_margin = 2130903049;
			
			public const int notification_content_margin_start = 2130903050;
			
			public const int notification_large_icon_height = 2130903051;
			
			public const int notification_large_icon_width = 2130903052;
			
			public const int notification_main_column_padding_top = 2130903053;
			
			public const int notification_media_narrow_margin = 2130903054;
			
			public const int notification_right_icon_size = 2130903055;
			
			public const int notification_right_side_padding_top = 2130903056;
			
			public const int notification_small_icon_background_padding = 2130903057;
			
			public const int notification_small_icon_size_as_large = 2130903058;
			
			public const int notification_subtext_size = 2130903059;
			
			public const int notification_top_pad = 2130903060;
			
			public const int notification_top_pad_large_text = 2130903061;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			public const int button_border_white = 2130968576;
			
			public const int ic_launcher = 2130968577;
			
			public const int Icon = 2130968578;
			
			public const int logo = 2130968579;
			
			public const int notification_action_background = 2130968580;
			
			public const int notification_bg = 2130968581;
			
			public const int notification_bg_low = 2130968582;
			
			public const int notification_bg_low_normal = 2130968583;
			
			public const int notification_bg_low_pressed = 2130968584;
			
			public const int notification_bg_normal = 2130968585;
			
			public const int notification_bg_normal_pressed = 2130968586;
			
			public const int notification_icon_background = 2130968587;
			
			public const int notification_template_icon_bg = 2130968588;
			
			public const int notification_template_icon_low_bg = 2130968589;
			
			public const int notification_tile_bg = 2130968590;
			
			public const int notify_panel_notification_icon_bg = 2130968591;
			
			public const int progressbar = 2130968592;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int accessibility_action_clickable_span = 2131034114;
			
			public const int accessibility_custom_action_0 = 2131034115;
			
			public const int accessibility_custom_action_1 = 2131034116;
			
			public const int accessibility_custom_action_10 = 2131034117;
			
			public const int accessibility_custom_action_11 = 2131034118;
			
			public const int accessibility_custom_action_12 = 2131034119;
			
			public const int accessibility_custom_action_13 = 2131034120;
			
			public const int accessibility_custom_action_14 = 2131034121;
			
			public const int accessibility_custom_action_15 = 2131034122;
			
			public const int accessibility_custom_action_16 = 2131034123;
			
			public const int accessibility_custom_action_17 = 2131034124;
			
			public const int accessibility_custom_action_18 = 2131034125;
			
			public const int accessibility_custom_action_19 = 2131034126;
			
			public const int accessibility_custom_action_2 = 2131034127;
			
			public const int accessibility_custom_action_20 = 2131034128;
			
			public const int accessibility_custom_action_21 = 2131034129;
			
			public const int accessibility_custom_action_22 = 2131034130;
			
			public const int accessibility_custom_action_23 = 2131034131;
			
			public const int accessibility_custom_action_24 = 2131034132;
			
			public const int accessibility_custom_action_25 = 2131034133;
			
			public const int accessibility_custom_action_26 = 2131034134;
			
			public const int accessibility_custom_action_27 = 2131034135;
			
			public const int accessibility_custom_action_28 = 2131034136;
			
			public const int accessibility_custom_action_29 = 2131034137;
			
			public const int accessibility_custom_action_3 = 2131034138;
			
			public const int accessibility_custom_action_30 = 2131034139;
			
			public const int accessibility_custom_action_31 = 2131034140;
			
			public const int accessibility_custom_action_4 = 2131034141;
			
			public const int accessibility_custom_action_5 = 2131034142;
			
			public const int accessibility_custom_action_6 = 2131034143;
			
			public const int accessibility_custom_action_7 = 2131034144;
			
			public const int accessibility_custom_action_8 = 2131034145;
			
			public const int accessibility_custom_action_9 = 2131034146;
			
			public const int action_container = 2131034147;
			
			public const int action_divider = 2131034148;
			
			public const int action_image = 2131034149;
			
			public const int action_text = 2131034150;
			
			public const int actions = 2131034151;
			
			public const int info = 2131034159;
			
			public const int async = 2131034152;
			
			public const int blocking = 2131034153;
			
			public const int chronometer = 2131034154;
			
			public const int dialog_button = 2131034155;
			
			public const int forever = 2131034156;
			
			public const int icon = 2131034157;
			
			public const int icon_group = 2131034158;
			
			public const int italic = 2131034160;
			
			public const int line1 = 2131034161;
			
			public const int line3 = 2131034162;
			
			public const int Main = 2131034112;
			
			public const int MainWebView = 2131034113;
			
			public const int normal = 2131034163;
			
			public const int notification_background = 2131034164;
			
			public const int notification_main_column = 2131034165;
			
			public const int notification_main_column_container = 2131034166;
			
			public const int right_icon = 2131034167;
			
			public const int right_side = 2131034168;
			
			public const int tag_accessibility_actions = 2131034169;
			
			public const int tag_accessibility_clickable_spans = 2131034170;
			
			public const int tag_accessibility_heading = 2131034171;
			
			public const int tag_accessibility_pane_title = 2131034172;
			
			public const int tag_on_apply_window_listener = 2131034173;
			
			public const int tag_on_receive_content_listener = 2131034174;
			
			public const int tag_on_receive_content_mime_types = 2131034175;
			
			public const int tag_screen_reader_focusable = 2131034176;
			
			public const int tag_state_description = 2131034177;
			
			public const int tag_transition_group = 2131034178;
			
			public const int tag_unhandled_key_event_manager = 2131034179;
			
			public const int tag_unhandled_key_listeners = 2131034180;
			
			public const int tag_window_insets_animation_callback = 2131034181;
			
			public const int text = 2131034182;
			
			public const int text2 = 2131034183;
			
			public const int time = 2131034184;
			
			public const int title = 2131034185;
			
			public const int view_tree_lifecycle_owner = 2131034186;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int status_bar_notification_info_maxnum = 2131099648;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			public const int custom_dialog = 2131165184;
			
			public const int Main = 2131165185;
			
			public const int Message = 2131165186;
			
			public const int notification_action = 2131165187;
			
			public const int notification_action_tombstone = 2131165188;
			
			public const int notification_template_custom_big = 2131165189;
			
			public const int notification_template_icon_group = 2131165190;
			
			public const int notification_template_part_chronometer = 2131165191;
			
			public const int notification_template_part_time = 2131165192;
			
			public const int Preloader = 2131165193;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			public const int app_name = 2131230720;
			
			public const int hello = 2131230721;
			
			public const int library_name = 2131230722;
			
			public const int status_bar_notification_info_overflow = 2131230723;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int TextAppearance_Compat_Notification = 2131296256;
			
			public const int TextAppearance_Compat_Notification_Info = 2131296257;
			
			public const int TextAppearance_Compat_Notification_Line2 = 2131296258;
			
			public const int TextAppearance_Compat_Notification_Time = 2131296259;
			
			public const int TextAppearance_Compat_Notification_Title = 2131296260;
			
			public const int Widget_Compat_NotificationActionContainer = 2131296261;
			
			public const int Widget_Compat_NotificationActionText = 2131296262;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] Capability = new int[] {
					2130771981,
					2130771982};
			
			// aapt resource value: 0
			public const int Capability_queryPatterns = 0;
			
			// aapt resource value: 1
			public const int Capability_shortcutMatchRequired = 1;
			
			public static int[] ColorStateListItem = new int[] {
					16843173,
					16843551,
					2130771968};
			
			// aapt resource value: 2
			public const int ColorStateListItem_alpha = 2;
			
			// aapt resource value: 1
			public const int ColorStateListItem_android_alpha = 1;
			
			// aapt resource value: 0
			public const int ColorStateListItem_android_color = 0;
			
			public static int[] FontFamily = new int[] {
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976};
			
			public static int[] FontFamilyFont = new int[] {
					16844082,
					16844083,
					16844095,
					16844143,
					16844144,
					2130771969,
					2130771977,
					2130771978,
					2130771979,
					2130771983};
			
			// aapt resource value: 0
			public const int FontFamilyFont_android_font = 0;
			
			// aapt resource value: 2
			public const int FontFamilyFont_android_fontStyle = 2;
			
			// aapt resource value: 4
			public const int FontFamilyFont_android_fontVariationSettings = 4;
			
			// aapt resource value: 1
			public const int FontFamilyFont_android_fontWeight = 1;
			
			// aapt resource value: 3
			public const int FontFamilyFont_android_ttcIndex = 3;
			
			// aapt resource value: 5
			public const int FontFamilyFont_font = 5;
			
			// aapt resource value: 6
			public const int FontFamilyFont_fontStyle = 6;
			
			// aapt resource value: 7
			public const int FontFamilyFont_fontVariationSettings = 7;
			
			// aapt resource value: 8
			public const int FontFamilyFont_fontWeight = 8;
			
			// aapt resource value: 9
			public const int FontFamilyFont_ttcIndex = 9;
			
			// aapt resource value: 0
			public const int FontFamily_fontProviderAuthority = 0;
			
			// aapt resource value: 1
			public const int FontFamily_fontProviderCerts = 1;
			
			// aapt resource value: 2
			public const int FontFamily_fontProviderFetchStrategy = 2;
			
			// aapt resource value: 3
			public const int FontFamily_fontProviderFetchTimeout = 3;
			
			// aapt resource value: 4
			public const int FontFamily_fontProviderPackage = 4;
			
			// aapt resource value: 5
			public const int FontFamily_fontProviderQuery = 5;
			
			// aapt resource value: 6
			public const int FontFamily_fontProviderSystemFontFamily = 6;
			
			public static int[] GradientColor = new int[] {
					16843165,
					16843166,
					16843169,
					16843170,
					16843171,
					16843172,
					16843265,
					16843275,
					16844048,
					16844049,
					16844050,
					16844051};
			
			public static int[] GradientColorItem = new int[] {
					16843173,
					16844052};
			
			// aapt resource value: 0
			public const int GradientColorItem_android_color = 0;
			
			// aapt resource value: 1
			public const int GradientColorItem_android_offset = 1;
			
			// aapt resource value: 7
			public const int GradientColor_android_centerColor = 7;
			
			// aapt resource value: 3
			public const int GradientColor_android_centerX = 3;
			
			// aapt resource value: 4
			public const int GradientColor_android_centerY = 4;
			
			// aapt resource value: 1
			public const int GradientColor_android_endColor = 1;
			
			// aapt resource value: 10
			public const int GradientColor_android_endX = 10;
			
			// aapt resource value: 11
			public const int GradientColor_android_endY = 11;
			
			// aapt resource value: 5
			public const int GradientColor_android_gradientRadius = 5;
			
			// aapt resource value: 0
			public const int GradientColor_android_startColor = 0;
			
			// aapt resource value: 8
			public const int GradientColor_android_startX = 8;
			
			// aapt resource value: 9
			public const int GradientColor_android_startY = 9;
			
			// aapt resource value: 6
			public const int GradientColor_android_tileMode = 6;
			
			// aapt resource value: 2
			public const int GradientColor_android_type = 2;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
