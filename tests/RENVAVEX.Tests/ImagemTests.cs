/*
 * Checks the image helpers. Round trips through PNG, JPG and GIF bytes keep the size, and resizing
 * fits the longer side to a limit, keeping proportions and never enlarging. Null inputs give null
 * or false. A half-transparent fill counts as transparent, but an opaque one does not.
 */
using System;
using System.Drawing;
using RENVAVEX.Domain.Utils;
using Xunit;

namespace RENVAVEX.Tests
{
    public class ImagemTests
    {
        /// <summary>Uma imagem lida de bytes PNG, como as que vêm do banco (com resolução de 96 dpi).</summary>
        private static Image Imagem(int largura, int altura, Color cor)
        {
            var bmp = new Bitmap(largura, altura);
            using (var g = Graphics.FromImage(bmp)) g.Clear(cor);
            return bmp.ToByteArrayPNG().ToImage();
        }

        [Fact]
        public void ConverteERedimensionaImagens()
        {
            var imagem = Imagem(200, 100, Color.Red);
            Assert.Equal(new Size(200, 100), imagem.ToByteArrayJPG().ToImage().Size);
            Assert.Equal(new Size(200, 100), imagem.ToByteArrayPGIF().ToImage().Size);
            // 200×100 with limit 50: the width is the longer side, so it becomes 50 and the height
            // 100×50/200 = 25.
            Assert.Equal(new Size(50, 25), ServicoImagem.ResizeImage(50, imagem).Size);
            // Sampling the centre pixel checks that the content was redrawn, not just that a blank
            // bitmap of the new size was made.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)ServicoImagem.ResizeImage(50, imagem)).GetPixel(25, 12).ToArgb());
        }

        [Fact]
        public void RedimensionaPelaAlturaENaoAmplia()
        {
            // 100×200 with limit 50: the height is the longer side, so scale 0.25 gives 25×50.
            Assert.Equal(new Size(25, 50), ServicoImagem.ResizeImage(50, Imagem(100, 200, Color.Blue)).Size);
            // A limit above both sides leaves 200×100 unchanged instead of enlarging it to 500.
            Assert.Equal(new Size(200, 100), ServicoImagem.ResizeImage(500, Imagem(200, 100, Color.Blue)).Size);
            // 50×80 with limit 100: both sides already fit, so nothing changes.
            Assert.Equal(new Size(50, 80), ServicoImagem.ResizeImage(100, Imagem(50, 80, Color.Blue)).Size);
            // 50×200 with limit 100: the height is longer, and scale 0.5 gives 25×100.
            Assert.Equal(new Size(25, 100), ServicoImagem.ResizeImage(100, Imagem(50, 200, Color.Blue)).Size);
            Assert.Null(ServicoImagem.ResizeImage(50, null));
            Assert.Null(((byte[])null).ToImage());
            Assert.Null(((Image)null).ToByteArrayPNG());
        }

        [Fact]
        public void DetectaTransparencia()
        {
            Assert.False(ServicoImagem.DetectImageWithTransparent(Imagem(10, 10, Color.Green)));
            // Alpha 128 on every pixel is enough to count as transparent.
            Assert.True(ServicoImagem.DetectImageWithTransparent(Imagem(10, 10, Color.FromArgb(128, Color.Green))));
            Assert.False(ServicoImagem.DetectImageWithTransparent(null));
        }
    }
}
