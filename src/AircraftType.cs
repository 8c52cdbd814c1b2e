/// <summary>
/// The aircraft types. All but A320 are those the push-back jeep does not serve.
/// </summary>
public enum AircraftType
{
	DH8, DH8C, C172F, CL215F, DHC2F, DHC3F, DHC6F, GLF4, SW4, BER2, CL215L, DC10, DC6, A320
}
