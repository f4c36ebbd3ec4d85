using System.Drawing;

namespace tFxPet2
{
    /// <summary>
    /// Look of the application that MainForm_Load applies: background colour and window title.
    /// </summary>
    public static class customization
    {
        public static Color colorDeFondoDeLaAplicacion = Color.White;
        public static string tituloDeLaAplicacion = "Phone FXPETII";
    }
}
