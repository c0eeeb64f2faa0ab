/// <summary>
/// The three power-ups. Their counts are PlayerData.powerupdestroy (CatAngle), powerupbreak (CatPaw)
/// and powerupclear (CatGallob).
/// </summary>
public enum TypeOfPowerUps
{
    CatAngle,
    CatPaw,
    CatGallob
}
