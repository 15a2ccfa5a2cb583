// Empty stand-in for the AlriFen.Extension.AntiVirus assembly, which is not part of the sources: the run-time
// script compiler (AlriFen.Extension/src/Code.cs) references it by name, and no script calls a member of it.
namespace AlriFen.Extension.AntiVirus
{
}
