/*
 * GDI+ helpers that detect whether an image has any pixel that is not fully opaque, and scale an
 * image to fit a square box while keeping its aspect ratio. ResizeImage works out the target size,
 * and Resize draws into a new Bitmap with high-quality settings. The caller owns the returned
 * Bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace RENVAVEX.Domain.Utils
{
    public class ServicoImagem
    {
        /// <summary>
        /// Copies the image and locks it as 32bpp ARGB, so every pixel is 4 bytes with alpha at
        /// offset 3. Returns true at the first alpha below 255. Needs unsafe code enabled.
        /// </summary>
        public static unsafe bool DetectImageWithTransparent(Image imagem)
        {
            if (imagem == null) return false;

            using (var bmp = new Bitmap(imagem))
            {
                var imgData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var imgPtr = (byte*)imgData.Scan0;
                for (var i = 0; i < bmp.Width; i++)
                {
                    for (var j = 0; j < bmp.Height; j++)
                    {
                        // Byte offset of the alpha of column i, row j. For example, with i=2, j=1
                        // and stride 400, the offset is 8 + 400 + 3 = 411.
                        var lf = i * 4 + j * imgData.Stride + 3;
                        if (imgPtr[lf] != 255)
                        {
                            bmp.UnlockBits(imgData);
                            return true;
                        }
                    }
                }
                bmp.UnlockBits(imgData);
                return false;
            }
        }

        /// <summary>
        /// newSize caps the longer side, and smaller images are never enlarged. For example,
        /// 800x600 with 400 gives height 600*400/800=300, so the result is 400x300. For 600x800,
        /// the height of 533 exceeds 400, so the result is 300x400. Integer division truncates.
        /// </summary>
        public static Image ResizeImage(int newSize, Image originalImage)
        {
            if (originalImage == null) return null;

            if (Math.Max(originalImage.Width, originalImage.Height) <= newSize)
                newSize = Math.Max(originalImage.Width, originalImage.Height);

            var newHeight = originalImage.Height * newSize / originalImage.Width;
            if (newHeight > newSize)
            {
                // Resize with height instead
                newHeight = newSize;
                newSize = originalImage.Width * newSize / originalImage.Height;
            }
            return ServicoImagem.Resize(originalImage, newSize, newHeight);
        }

        private static Image Resize(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap destImage = new Bitmap(width, height);

            // Keeps the source DPI on the new bitmap.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (ImageAttributes wrapMode = new ImageAttributes())
                {
                    // Mirrors the image past its edges so high-quality sampling at the borders
                    // does not blend in a dark or transparent rim.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }
    }
}
