/// <summary>
/// Seven sign-in days, DayOne at 0 through DaySeven at 6; DayCount equals seven.
/// </summary>
public enum Sign
{        
    DayOne = 0,
    DayTwo = 1,
    DayThree = 2,  
    DayFour = 3,
    DayFive = 4,
    DaySix = 5,
    DaySeven = 6,
    DayCount = 7
}
