/*
 * Contract for the favorites pad. It covers opening, renaming, copying, cutting and pasting
 * favorite folders, managing favorited entities and local files, and inserting into the current
 * assembly. Several actions sit beside a boolean property of matching name, such as
 * RenameSelectedFolder with EnableRenameSelectedFolder, and CanInsertToCurrentAsmCommand with
 * InsertToCurrentAsmCommand.
 */
using SYDATO.A5.CAD.Integration.GUI.Interface;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IFavoriteContainer
    {
        void OpenSelectedFolder();

        bool EnableRenameSelectedFolder { get; }
        void RenameSelectedFolder();

        bool EnableUnFavoirteSelected { get; }
        bool EnableMultipleFiles { get;}

        void UnFavoriteSelected();
        void CopyFavoriteFolder();
        void CutFavoriteFolder();
        void PasteFavoriteFolderInSelectedFolder();
        bool EnableClearFavoritedEntities { get; }

        void ClearFavoritedEntities();
        void RefreshCurrentFodler();

        bool EnableNewFavoriteFolder { get; }
        void NewFavorite();

        bool EnableNewFolder { get; }

        bool EnableFavoirteDrawingHere { get; }
        void FavoirteDrawingHere();
        void FavoirteFolderHere();

        bool EnableDeleteLocalDirectory { get; }
        void DeleteLocalDirectory();
        bool EnableDeleteLocalFile { get; }
        void DeleteLocalFile();

        bool CanInsertToCurrentAsmCommand { get; }
        void InsertToCurrentAsmCommand();
        void UpdateToLastest();

        void SaveFavoriteData();
    }
}
