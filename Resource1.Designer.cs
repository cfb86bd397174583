namespace OneTouchPhoto
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resource1
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resource1()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("OneTouchPhoto.Resource1", typeof(Resource1).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap bg_mainpanel1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("bg_mainpanel1", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap bg_redtop
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("bg_redtop", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_chain
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_chain", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_close
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_close", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_close_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_close_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_close_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_close_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropoval_disable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropoval_disable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropoval_enable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropoval_enable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropoval_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropoval_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropoval_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropoval_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropround_disable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropround_disable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropround_enable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropround_enable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropround_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropround_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropround_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropround_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropsq_disable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropsq_disable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropsq_enable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropsq_enable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropsq_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropsq_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_cropsq_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_cropsq_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_maximize
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_maximize", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_maximize_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_maximize_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_maximize_pres
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_maximize_pres", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_minimize
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_minimize", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_minimize_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_minimize_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_minimize_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_minimize_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_next_dis
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_next_dis", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_next_hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_next_hover", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_next_norm
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_next_norm", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_next_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_next_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_prev_dis
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_prev_dis", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_prev_hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_prev_hover", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_prev_norm
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_prev_norm", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_prev_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_prev_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_restore
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_restore", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_restore_over
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_restore_over", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_restore_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_restore_press", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_swap
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_swap", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap btn_unchain
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("btn_unchain", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap crop_circle_transparency
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("crop_circle_transparency", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap crop_circle_transparency_invert
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("crop_circle_transparency_invert", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap img_redtopleft
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("img_redtopleft", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap img_redtopright
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("img_redtopright", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap med_rect_but_disable
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("med_rect_but_disable", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap med_rect_but_hover
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("med_rect_but_hover", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap med_rect_but_normal
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("med_rect_but_normal", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap med_rect_but_press
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("med_rect_but_press", resourceCulture); }
        }

        internal static global::System.Drawing.Icon OneTouchPhoto
        {
            get { return (global::System.Drawing.Icon)ResourceManager.GetObject("OneTouchPhoto", resourceCulture); }
        }
    }
}
