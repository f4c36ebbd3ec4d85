/*
 * Static fields shared across the program hold connection status, link type, a Bluetooth attempt
 * count and an FDX-read flag.
 */
namespace tFxPet2
{
	public static class general 
	{
		public static bool fxPetConectado;
		public static tipoDeConexion fxPetConectadoPor;
		public enum tipoDeConexion { sinConectar, conectadoPorUsb, conectadoPorBluetooth};

		/// <summary>
		/// Starts at zero; this class never resets it.
		/// </summary>
		public static int intentosDeConexionPorBluetooth=0;
		public static bool elLectorHaLeidoUnFDX=false;
	}
}
