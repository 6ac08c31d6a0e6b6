/*
 * Rebuilds a scrolling list with a requested number of buttons made from the "directory.button"
 * template, naming each "Directory" plus its zero-based index (a count of 3 gives Directory0 to
 * Directory2), then adds a scrollbar.
 */
using System.Xml;
using CommonUIManaged.UIObjects;

namespace DVDPlayback.Controls
{		
    public class BDAVDirectoryList : ListBoxWS
    {		
        public BDAVDirectoryList( UIObject parent, XmlNode node, int iAssembly )
            :base( parent, node, iAssembly)
        {
            
        }

        public void CreateDirectoryList( DVDPlayer player, uint number)
        {
            base.Clear();

            for( uint i=0; i< number; ++i )
            {
                BDAVOverlayButton button  = base.CreateChild( "directory.button") as BDAVOverlayButton;
                button.Name = "Directory" + i.ToString();
            }
            base.CreateScrbar( "List.scrollbar" );
        }
    }
}
