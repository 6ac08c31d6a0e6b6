/*
 * Connects the import wizard to the host. It offers one menu entry per media category, and when an
 * entry is chosen it builds a copy session and hands it to the shared wizard. FileImport fills the
 * session from the calling client and picks the music, picture or movie option for the instruction
 * and subtitle IDs. It then adds the two wizard pages. The session factory can be replaced before
 * FileImport runs, so a different copy implementation can be used.
 */
using System;
using System.Collections.Specialized;
using System.IO;

using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using VelmeNix.Plugin;

namespace FileImport
{
    public class FileImportPlugin : DMXPlugInDll
    {
        /// <summary>
        /// Affects only sessions created by later FileImport calls.
        /// </summary>
        public void ReplaceCopyFromOtherSessionFactory(CopyFromOtherSessionFactory factory)
        {
            mSessionFactory = factory;
        }

        /// <summary>
        /// Built from the process's current working directory, so the result depends on where the
        /// host was started.
        /// </summary>
        public override string GetSkinFile()
        {
            string currentDirectory = Directory.GetCurrentDirectory();
            string filePath = currentDirectory + "\\Skin\\FileImport.skn";
            return filePath;
        }

        public override string GetPaneXML(string szCommand)
        {
            //Does not use szCommand.
            return "Wizard.xml";
        }

        /// <summary>
        /// Always returns one key that copies the current page and action, with Handled false. For
        /// the None action it picks the label, tip and icon IDs by category; a page outside the
        /// three categories leaves them empty. The entry's load delegate is FileImport.
        /// </summary>
        public override void GetLocationTextAndEvent(LocationKey currentkey, 
            out System.Collections.ArrayList keys, 
            Pane callingPane)
        {
            keys = new System.Collections.ArrayList();
            LocationKey NewKey = new LocationKey(currentkey.Page, currentkey.Action);
            LocationKey.PluginLoadDelegate pldelegate = null;
            NewKey.Handled = false;
            keys.Add(NewKey);
            if (currentkey.Action == LocationKey.Verb.None)
            {
                string szStringID = "", szTipsID = "";
                string szIconID = "" ;

                switch (currentkey.Page)
                {
                    case Category.CategoryID.FileImportMusic:
                        {
                            szStringID = "music.file.import";
                            szTipsID = "tips.string.plugin.file.import.music";
                            szIconID = "import.music.file.icon";
                        }break;
                    case Category.CategoryID.FileImportPicture:
                        {
                            szStringID = "picture.file.import";
                            szTipsID = "tips.string.plugin.file.import.picture";
                            szIconID = "import.picture.file.icon";
                        } break;
                    case Category.CategoryID.FileImportMovie:
                        {
                            szStringID = "movie.file.import";
                            szTipsID = "tips.string.plugin.file.import.movie";
                            szIconID = "import.movie.file.icon";
                        }break;
                }
                pldelegate = new LocationKey.PluginLoadDelegate(this.FileImport);
                AddNounButtons(currentkey, keys, szStringID, szStringID, szTipsID, null, callingPane, szIconID, pldelegate);                
            }
        }

        public void FileImport(Object arg)
        {
            FileImportClient pPara =  arg as FileImportClient;

            // Every session field is filled before SetSession. The ID lists taken from the option
            // drive the panes' Step-based lookups.
            CopyFromOtherSession session = mSessionFactory.CreateCopyFromOtherSession();
            session.AssemblyID = AssemblyID;
            session.HomePane = pPara.GetHomePane();
            session.DestinationDirectory = pPara.GetDestinationDirectory();
            session.SpecialPaths = pPara.GetSpecialPaths();
            session.SpecialPathDescs = pPara.GetSpecialDescs();
            
            FileImportOption pOption = null;
            switch (pPara.GetCategory())
            {
                case FileImportClientCategory.Music  : pOption = new MusicOption(); break;
                case FileImportClientCategory.Picture: pOption = new PictureOption(); break;
                case FileImportClientCategory.Movie  : pOption = new MovieOption();break;
                    
            }

            session.SupportedType = pOption.GetSupportedFileType();
            session.InstructionStringIDList  = pOption.GetInstructionIDList();
            session.SubTitleStringIDList  = pOption.GetSubTitleIDList();

            Wizard wizard = Wizard.GetWizard(AssemblyID);

            // Step list for the wizard: the selection page, the copying page, and an empty entry.
            StringCollection stringCollection = new StringCollection();            
            stringCollection.Add("CopyFromOtherPane.xml");
            stringCollection.Add("CopyingAssetPane.xml");
            stringCollection.Add(""); 

            // The session is set before the steps are added, and the client's OnCopyDone is
            // attached to the wizard's finish event.
            wizard.SetSession(session);
            wizard.AddSteps(stringCollection, AssemblyID);
            wizard.OnWizardFinished += pPara.OnCopyDone;
        }


        private CopyFromOtherSessionFactory mSessionFactory = new CopyFromOtherSessionFactoryImpl();
    }
}
