// Empty stand-in for the outside OpenSmtp library: the run-time script compiler
// (AlriFen.Extension/src/Code.cs) references OpenSmtp.dll by name, and no script calls a member of it.
namespace OpenSmtp
{
}
