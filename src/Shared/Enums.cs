namespace Shared
{
    public enum massageState
    {
        mainPage,
        otherPage

    }
}

namespace Toy_Blast
{
    public enum Work {BubbleWasher,NutCreate,RocketToy,EggCreate}
}
