/// <summary>Tipos de bus disponibles en el PC.</summary>
public enum Bus {Bluetooth, USB};
