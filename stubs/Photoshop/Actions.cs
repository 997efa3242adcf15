// Stand-in for Photoshop's action objects (ActionDescriptor, ActionList, ActionReference). The program only
// creates them so far (PhotoshopFactoryWin, its start-up check); no member of theirs is called yet.
namespace Photoshop;

public class ActionDescriptor
{
}

public class ActionList
{
}

public class ActionReference
{
}
