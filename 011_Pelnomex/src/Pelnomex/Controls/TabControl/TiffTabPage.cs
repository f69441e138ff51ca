/*
 * Shows a TIFF image in the base image page with a TiffControl docked below it. The control is
 * built on the base class's picture box, so the base layout has to run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelnomex.Controls.Imaging;

namespace Pelnomex.Controls.TabControl
{
    public class TiffTabPage : ImageTabPage 
    {
        private TiffControl m_tiffcontrol;

        public override TabType TypeOfTab
        {
            get
            {
                return TabType.TiffTabPage;
            }
        }

        public TiffTabPage(Size size)
            : base(size)
        {
        }

        public override void BeginTabLayOut()
        {
            base.BeginTabLayOut();
            // m_picbox exists only after base.BeginTabLayOut.
            m_tiffcontrol = new TiffControl(m_picbox);
            m_tiffcontrol.Dock = DockStyle.Bottom;
        }

        public override void EndTabLayOut()
        {
            this.AddControl(m_tiffcontrol);
            base.EndTabLayOut();
        }

        public override void AddItem(object obj, bool flag)
        {
            try
            {

                Image img = Image.FromFile(obj.ToString());

                //Making copy of the Original image
                Image copy = (Image)img.Clone();
                img.Dispose();


                m_picbox.ImagePath = obj.ToString();
                m_picbox.Picture = copy; 


                //setting the current image
                m_tiffcontrol.SetCurrentImage(copy);
            }
            catch (Exception ex)
            {
                // On failure the message is only written to the console and nothing else changes.
                Console.WriteLine(ex.Message);
            }
        }


    }
}
