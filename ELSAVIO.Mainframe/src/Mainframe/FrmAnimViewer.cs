namespace ELSAVIO.Mainframe
{
}
