/*
 * Declares a contract for objects that report whether they may close.
 */
namespace MvvmCrossExtras.Core;
public interface ICanClose
{
    bool CanClose();
}
