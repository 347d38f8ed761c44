/*
 * Keeps the launcher's interface texts for one language at a time as string values in the current
 * user's registry, and returns them by name. SetLanguage records a numeric language id and a
 * version tag on the program's settings key, then deletes and refills the Language subkey with
 * that language's texts, using English for any id that has no case of its own. Text reads one
 * value from that subkey; when the subkey or the value is missing, it first calls SetLanguage to
 * rebuild the set from the stored id, so the first read on a fresh profile fills the registry
 * itself. CheckLanguage compares the stored version tag with this class's tag, and GetId returns
 * the stored id, resetting ids outside 0 to 5 to 0. Apart from the fixed version string, nothing
 * is cached in the object: every call opens the keys again, so a change made through one instance
 * shows in the next read by any other.
 */
namespace XStart.Libraries.Languages
{
    using System;
    using Microsoft.Win32;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Management;
    using System.Media;

	/// <summary>
	/// Reads and writes the launcher's interface texts under the current user's registry hive. The
	/// current language's texts live under Software\Lordero\XStart\Language, and the chosen id and
	/// text-set version live as values on Software\Lordero\XStart.
	/// </summary>
	public class LanguagesLib
	{
        /// <summary>
        /// Version tag for the text set. SetLanguage stores it as the "Language Version" string,
        /// and CheckLanguage casts the stored value to string and compares it with this field using
        /// ordinary string equality. A stored "2" therefore matches, while "2.0" or " 2" does not.
        /// Changing this field makes CheckLanguage return false on every profile whose texts were
        /// written under the old tag, until SetLanguage runs again there.
        /// </summary>
        private string languageVersion = "2";

        /// <summary>
        /// There is nothing to set up. The only field is a fixed string and all other data lives in
        /// the registry, so any two instances behave the same.
        /// </summary>
        public LanguagesLib()
		{
		}

        /// <summary>
        /// Returns true only when three things hold: the program key exists, it has a "Language
        /// Version" value, and that value cast to string equals languageVersion. A missing key or a
        /// missing value gives false, not an exception. The method does not look at the Language
        /// subkey or the stored id, so true says nothing about whether the texts are present.
        /// Example: right after SetLanguage(3) the stored tag equals languageVersion, so this
        /// returns true. On a profile where the key was never written, it returns false.
        /// </summary>
        public bool CheckLanguage()
        {
            // Starts from the HKEY_CURRENT_USER root. Each branch below reopens the program key
            // read-only from here instead of keeping it in a variable.
            RegistryKey rk = Registry.CurrentUser;

            // OpenSubKey returns null for a missing key. Testing that first keeps the GetValue
            // calls in the later branches from running on a null reference.
            if (rk.OpenSubKey(@"Software\Lordero\XStart") == null)
            {
                return false;
            }
            else if (rk.OpenSubKey(@"Software\Lordero\XStart").GetValue("Language Version") == null)
            {
                // The key exists but has no version value, which is treated the same as a missing
                // key.
                return false;
            }
            else if ((string)rk.OpenSubKey(@"Software\Lordero\XStart").GetValue("Language Version") == this.languageVersion)
            {
                // Only this branch reports a current set. The cast needs a string value, and
                // SetLanguage writes languageVersion as a string, so values written by this class
                // always pass the cast.
                return true;
            }
            else 
            {
                // Any other stored string, for example "1", means the texts were written under a
                // different version tag.
                return false;
            }
        }

        /// <summary>
        /// Stores id as the chosen language and rebuilds the Language subkey from scratch with that
        /// language's texts. The steps run in a set order: create the Language subkey so that the
        /// program key exists for the writable open that follows, write the id and the version tag,
        /// then delete the old text set and write the new one. Ids 1 to 5 select their own case. 0
        /// and every other value, negative or above 5, reach default and write English, while the
        /// given id is still stored unchanged. Example: SetLanguage(9) stores 9 and writes the
        /// English texts.
        /// </summary>
        public void SetLanguage(int id)
        {
            // This variable is pointed at three different keys over the course of the method: the
            // hive root, the program key and the Language subkey. Each block works on whatever rk
            // was last set to.
            RegistryKey rk = Registry.CurrentUser;
            // CreateSubKey creates every missing key along the path, so creating the Language
            // subkey here also creates the program key above it. Without this step the writable
            // open below would return null on a fresh profile, and the first SetValue would throw.
            if (rk.OpenSubKey(@"Software\Lordero\XStart\Language", true) == null)
            {
                // The returned handle is closed at once, because only the creation of the path is
                // needed here.
                Registry.CurrentUser.CreateSubKey(@"Software\Lordero\XStart\Language").Close();
            }
            // Opened writable, since SetValue fails on a key opened read-only. After the step
            // above, this key is sure to exist.
            rk = rk.OpenSubKey(@"Software\Lordero\XStart", true);
            // Passing an int makes SetValue store a DWORD. That is the type the (int) unboxing in
            // Text and GetId expects when it reads the id back.
            rk.SetValue("Language Id", id);
            // Stored as a string, so CheckLanguage's string cast and comparison succeed right
            // after this call.
            rk.SetValue("Language Version", this.languageVersion);
            // Closes the program key. rk is then pointed back at the hive root before it is used
            // again.
            rk.Close();

            // Back to the HKEY_CURRENT_USER root, so the subkey paths below are resolved from the
            // top of the hive.
            rk = Registry.CurrentUser;

            // The Language subkey always exists here because of the creation step above, so this
            // delete runs on every call. It drops every text of the previous language, including
            // any names the new set does not write.
            if (rk.OpenSubKey(@"Software\Lordero\XStart\Language", true) != null)
            {
                // DeleteSubKeyTree removes the subkey together with all its values and any nested
                // subkeys.
                rk.DeleteSubKeyTree(@"Software\Lordero\XStart\Language");
            }

            // Recreated empty, so after the switch the subkey holds exactly the names written by a
            // single branch.
            rk.CreateSubKey(@"Software\Lordero\XStart\Language").Close();

            // Writable handle used by every SetValue call in the switch. It is closed once, after
            // the switch.
            rk = rk.OpenSubKey(@"Software\Lordero\XStart\Language", true);

            // Each branch writes one value per text name. The value name is the key Text looks up,
            // and the value data is the text shown. The branches list the same names in the same
            // order. A name added to one branch must be added to all of them; otherwise Text
            // returns null for that name in every language that lacks it, even after its rebuild
            // attempt.
            switch (id)
            {
                // Id 1: German texts.
                case 1:

                    // The value named English holds the name of the selected language written in
                    // that language, here Deutsch, and not the English word.
                    rk.SetValue("English", @"Deutsch");
                    rk.SetValue("Show", @"Anzeigen");
                    rk.SetValue("Hide", @"Verbergen");
                    rk.SetValue("Exit", @"Beenden");
                    rk.SetValue("HideISettings", @"Verbergen / Einstellungen");
                    rk.SetValue("New", @"Neu");
                    rk.SetValue("Rename", @"Umbenennen");
                    rk.SetValue("Delete", @"Löschen");
                    rk.SetValue("OpenFolder", @"Ordner öffnen");
                    rk.SetValue("RefreshIRepair", @"Aktualisieren / Reparieren");
                    rk.SetValue("Open", @"Öffnen");
                    rk.SetValue("Copy", @"Kopieren");
                    rk.SetValue("Paste", @"Einfügen");
                    rk.SetValue("ChangeIcon", @"Ikone wechseln");
                    rk.SetValue("Properties", @"Eigenschaften");
                    rk.SetValue("SortByName", @"Sortieren bei Namen");
                    rk.SetValue("About", @"Über");
                    rk.SetValue("DaysRemaining", @"Tage restlich");
                    rk.SetValue("ProductLicencedToI", @"Dieses Produkt ist lizenziert für:");
                    rk.SetValue("LicenseTypeI", @"Lizenztyp:");
                    rk.SetValue("AboutIRegistration", @"Über / Registrierung");
                    rk.SetValue("Registration", @"Registrierung");
                    rk.SetValue("WebPage", @"Webseite");
                    rk.SetValue("Settings", @"Einstellungen");
                    rk.SetValue("ControlPanel", @"Steuerverkleidung");
                    rk.SetValue("MyDocuments", @"Meine Dokumente");
                    rk.SetValue("MyComputer", @"Mein Computer");
                    rk.SetValue("Search", @"Suchen");
                    rk.SetValue("Run", @"Ausführen");
                    rk.SetValue("ShutDown", @"Computer beenden");
                    rk.SetValue("BackColor", @"Hintergrundfarbe");
                    rk.SetValue("TextColor", @"Textfarbe");
                    rk.SetValue("Default", @"Standard");
                    rk.SetValue("Custom", @"Anpassen");
                    rk.SetValue("Language", @"Sprache");
                    rk.SetValue("IconText", @"Ikone-Text");
                    rk.SetValue("IconSize", @"Ikone-Grösse");
                    rk.SetValue("Normal32", @"Klein");
                    rk.SetValue("Large48", @"Gross");
                    rk.SetValue("WindowSize", @"Fenster-Grösse");
                    rk.SetValue("Automatic", @"Automatisch");
                    rk.SetValue("Manual", @"Manuell");
                    rk.SetValue("CenterWindowScreen", @"Fenster zentrieren");
                    rk.SetValue("Advanced", @"Extras");
                    // In a verbatim string a doubled quote writes one quote character, so the
                    // stored text reads Menu "Öffnen" aktivieren.
                    rk.SetValue("ActivateOpenMenu", @"Menu ""Öffnen"" aktivieren");
                    rk.SetValue("ActivateExitWindow", @"Fenster ""Beenden"" aktivieren");
                    rk.SetValue("ActivateAutoRun", @"Autostart aktivieren");
                    rk.SetValue("ActivateFadingEffect", @"Fading-Effekt aktivieren");
                    rk.SetValue("SetSettingsAsDefault", @"Einstellungen als Standardeinstellungen speichern");
                    rk.SetValue("Themes", @"Themen");
                    rk.SetValue("DefaultWindow", @"Fenster-Standard");
                    rk.SetValue("LastGroup", @"Letzte Gruppe");
                    rk.SetValue("DontShowAgain", @"Anzeigen Sie nicht wieder");
                    rk.SetValue("ApplyToAll", @"Allen gelten");
                    rk.SetValue("AddLink", @"Verbindung hinzufügen");
                    rk.SetValue("NewLink", @"Neue Verbindung");
                    rk.SetValue("RenameGroup", @"Gruppe umbenennen");
                    rk.SetValue("RenameLink", @"Verbindung umbenennen");
                    rk.SetValue("DeleteGroup", @"Gruppe löschen");
                    rk.SetValue("DeleteLink", @"Verbindung löschen");
                    rk.SetValue("NewGroup", @"Neu Gruppe");
                    rk.SetValue("SettingsAsDefault", @"Einstellungen als Standardeinstellungen");
                    rk.SetValue("OverwriteLink", @"Verbindung überschreiben");
                    rk.SetValue("OverwriteGroup", @"Gruppe überschreiben");
                    rk.SetValue("InsertNewNameI", @"Neuen Namen einfügen:");
                    rk.SetValue("InsertNameI", @"Namen einfügen:");
                    // The literal xx between the quotes is stored as written. The same marker
                    // appears in the question texts of every branch, and nothing here fills it in.
                    rk.SetValue("DeleteGroupQuestion", @"Möchten Sie die Gruppe ""xx"" wirklich löschen?");
                    rk.SetValue("DeleteThemeQuestion", @"Möchten Sie das Thema ""xx"" wirklich löschen?");
                    rk.SetValue("DeleteLinkQuestion", @"Möchten Sie die Verbindung ""xx"" wirklich löschen?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"Möchten Sie Ihre Einstellungen als Standardeinstellungen für die neuen Benutzer festlegen?");
                    rk.SetValue("EndOk", @"Der Vorgang wurde erfolgreich durchgeführt.");
                    rk.SetValue("EndNotOk", @"Der Vorgang hat ein Problem.");
                    rk.SetValue("Error", @"Fehlermeldung");
                    rk.SetValue("PleaseInsertName", @"Bitte einen Namen einfügen.");
                    rk.SetValue("InvalidCharacter", @"Sie haben einen unzulässigen Charakter eingefügt, bitte nochmal versuchen.");
                    rk.SetValue("RunError", @"Unmöglich diese Verbindung zu starten.");
                    rk.SetValue("NameUsed", @"Name bereits benutzt, bitte anderen verwenden.");
                    rk.SetValue("ProcessError", @"Störung während des Vorgangs. Bitte Programm neu einstellen.");
                    rk.SetValue("ExitQuestion", @"Möchten Sie das Programm wirklich schließen?");
                    rk.SetValue("GoTo", @"Geh zu ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"Die Verbindung ""xx"" besteht bereits, wollen Sie die Verbindung überschreiben?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"Der Gruppe ""xx"" besteht bereits, wollen Sie die Verbindung überschreiben?");
                    rk.SetValue("Ok", @"OK");
                    // A regular literal rather than a verbatim one. With no backslash or quote
                    // inside, both forms store the same text.
                    rk.SetValue("Cancel", "Abbrechen");
                    rk.SetValue("Yes", @"Ja");
                    rk.SetValue("No", @"Nein");
                    rk.SetValue("Change", @"Wechseln");
                    rk.SetValue("NameICompanyNameI", @"Name / Firmenname:");
                    rk.SetValue("ControlCodeI", @"Kontrollcode:");
                    rk.SetValue("RegistrationCodeI", @"Lizenzschlüssel eingeben:");
                    rk.SetValue("RegisterIt", @"Registrieren");
                    rk.SetValue("ThankYouI", @"Danke!");
                    rk.SetValue("RegistrationNotOk", @"Bedauere, Ihre Registrier-Daten sind nicht korrekt. Bitte erneut versuchen.");
                    rk.SetValue("BrowseI", @"Umblättern...");
                    rk.SetValue("ChooseIconFromList", @"Wählen Sie eine Ikone aus der Liste");
                    rk.SetValue("ChooseThemeFromList", @"Wählen Sie ein Thema aus der Liste");
                    rk.SetValue("ChooseGroupFromList", @"Wählen Sie die Gruppe aus der Liste");
                    rk.SetValue("DownloadMore", @"Download anderen Themen");
                    rk.SetValue("Library", @"Bibliothek");
                    rk.SetValue("LanguageI", @"Sprache:");
                    rk.SetValue("BuyRegistrationCode", @"Lizenzschlüssel kaufen");
                    rk.SetValue("RegisterAndUse", @"Registrieren und Programm benutzen");
                    rk.SetValue("ContinueUseTrial", @"Fahren Sie fort, der Auswertung zu verwenden");
                    rk.SetValue("ForBuyInternetRequired", @"Eine Internet-Verbindung ist für den Kauf des Registriercodes notwendig.");
                    rk.SetValue("IfNotConnectedUrl", @"Sollten Sie keine Internet-Verbindung haben, bitte notieren Sie folgende Adresse auf und setzen Sie diese in einem Computer mit Internet-Verbindung ein:");
                    rk.SetValue("InsertRegistrationForUseI", @"Setzen Sie Ihre Registrierdaten für den Gebrauch des Programms ein:");
                    rk.SetValue("CheckForUpdate", @"Programmaktualisierung");
                    rk.SetValue("Updates", @"Programmaktualisierung");
                    rk.SetValue("CheckAutoUpdates", @"Programmaktualisierung am Start");
                    rk.SetValue("NoInternetConnection", @"Bedauere, war nicht möglich um einen Internet-Verbindung herzustellen.");
                    rk.SetValue("LatestVersion", @"Sie haben die neueste Version. Es gibt nicht neuen vorhandenen aktualisierung.");
                    rk.SetValue("NewVersionAvailable", @"Es gibt eine neue vorhandene Version. Möchten Sie jetzt aktualisieren?");
                    rk.SetValue("NewVersionAvailableBallon", @"Es gibt eine neue vorhandene Version. Klicken Sie hier für den download.");
                    rk.SetValue("UpdateDisabled", @"Momentan steht dieser Dienst leider nicht zur Verfügung. Bitte versuchen Sie es zu einem späteren Zeitpunkt nochmals.");
                    rk.SetValue("ShortcutKeys", @"Shortcut Keys");
                    rk.SetValue("ProxySettings", @"Proxy Einstellungen");
                    rk.SetValue("EnableProxySettings", @"Aktivieren");
                    rk.SetValue("UseBrowserSettings", @"Browser Einstellung benutzen");
                    rk.SetValue("UseHTTPProxyI", @"HTTP Einstellungen benutzen:");
                    rk.SetValue("AddressIPI", @"Adresse:");
                    rk.SetValue("PortI", @"Port:");
                    // Every branch ends with break, because C# does not allow a non-empty case to
                    // fall through into the next one.
                    break;

                // Id 2: French texts. The language-name value below holds Français.
                case 2:

                    // Same role as in the other branches: this value holds the selected language's
                    // own name.
                    rk.SetValue("English", @"Français");
                    rk.SetValue("Show", @"Afficher");
                    rk.SetValue("Hide", @"Cacher");
                    rk.SetValue("Exit", @"Quitter");
                    rk.SetValue("HideISettings", @"Cacher / Paramètres");
                    rk.SetValue("New", @"Nouveau");
                    rk.SetValue("Rename", @"Renommer");
                    rk.SetValue("Delete", @"Supprimer");
                    rk.SetValue("OpenFolder", @"Ouvrir le dossier");
                    rk.SetValue("RefreshIRepair", @"Actualiser / Réparer");
                    rk.SetValue("Open", @"Ouvrir");
                    rk.SetValue("Copy", @"Copier");
                    rk.SetValue("Paste", @"Coller");
                    rk.SetValue("ChangeIcon", @"Changer d'icône");
                    rk.SetValue("Properties", @"Propriétés");
                    rk.SetValue("SortByName", @"Trier par nom");
                    rk.SetValue("About", @"À propos de");
                    rk.SetValue("DaysRemaining", @"jours restants");
                    rk.SetValue("ProductLicencedToI", @"Licence d'utilisation accordée à:");
                    rk.SetValue("LicenseTypeI", @"Type de la licence:");
                    rk.SetValue("AboutIRegistration", @"À propos de / License");
                    rk.SetValue("Registration", @"Enregistrer");
                    rk.SetValue("WebPage", @"Page web");
                    rk.SetValue("Settings", @"Paramètres");
                    rk.SetValue("ControlPanel", @"Panneau de commande");
                    rk.SetValue("MyDocuments", @"Mes documents");
                    rk.SetValue("MyComputer", @"Mon ordinateur");
                    rk.SetValue("Search", @"Recherche");
                    rk.SetValue("Run", @"Exécuter");
                    rk.SetValue("ShutDown", @"Arrêter ordinateur");
                    rk.SetValue("BackColor", @"Couleur de fond");
                    rk.SetValue("TextColor", @"Couleur du texte");
                    rk.SetValue("Default", @"Par défaut");
                    rk.SetValue("Custom", @"Personnalisé");
                    rk.SetValue("Language", @"Langue");
                    rk.SetValue("IconText", @"Texte des icônes");
                    rk.SetValue("IconSize", @"Taille des icônes");
                    rk.SetValue("Normal32", @"Petites");
                    rk.SetValue("Large48", @"Grandes");
                    rk.SetValue("WindowSize", @"Taille de la fenêtre");
                    rk.SetValue("Automatic", @"Automatique");
                    rk.SetValue("Manual", @"Manuelle");
                    rk.SetValue("CenterWindowScreen", @"Centrez la fenêtre");
                    rk.SetValue("Advanced", @"Avancé");
                    rk.SetValue("ActivateOpenMenu", @"Activez le menu ""Ouvrir""");
                    rk.SetValue("ActivateExitWindow", @"Activez la fenêtre ""Quitter""");
                    rk.SetValue("ActivateAutoRun", @"Activez le démarrage automatique");
                    rk.SetValue("ActivateFadingEffect", @"Activez l'effet d'effacement");
                    rk.SetValue("SetSettingsAsDefault", @"Définir les paramètres comme paramètres par défaut");
                    rk.SetValue("Themes", @"Thèmes");
                    rk.SetValue("DefaultWindow", @"Fenêtre par défaut");
                    rk.SetValue("LastGroup", @"Dernier groupe");
                    rk.SetValue("DontShowAgain", @"N'afficher pas encore");
                    rk.SetValue("ApplyToAll", @"Appliquez à toutes");
                    rk.SetValue("AddLink", @"Ajouter lien");
                    rk.SetValue("NewLink", @"Nouveau lien");
                    rk.SetValue("RenameGroup", @"Renommer groupe");
                    rk.SetValue("RenameLink", @"Renommer lien");
                    rk.SetValue("DeleteGroup", @"Supprimer groupe");
                    rk.SetValue("DeleteLink", @"Supprimer lien");
                    rk.SetValue("NewGroup", @"Nouveau groupe");
                    rk.SetValue("SettingsAsDefault", @"Paramètres par défaut");
                    rk.SetValue("OverwriteLink", @"Remplacer le lien");
                    rk.SetValue("OverwriteGroup", @"Remplacer le groupe");
                    rk.SetValue("InsertNewNameI", @"Introduire le nouveau nom:");
                    rk.SetValue("InsertNameI", @"Introduire le nom:");
                    // Same xx marker inside doubled quotes. The French question is shorter than
                    // the German one, but it keeps the marker.
                    rk.SetValue("DeleteGroupQuestion", @"Supprimer le groupe ""xx""?");
                    rk.SetValue("DeleteThemeQuestion", @"Supprimer le thème ""xx""?");
                    rk.SetValue("DeleteLinkQuestion", @"Supprimer le lien ""xx""?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"Voulez-vous définir vos paramètres comme paramètres par défaut pour les nouveaux utilisateurs?");
                    rk.SetValue("EndOk", @"L'opération a été accomplie avec succès.");
                    rk.SetValue("EndNotOk", @"L'opération a rencontré un problème.");
                    rk.SetValue("Error", @"Erreur");
                    rk.SetValue("PleaseInsertName", @"Svp introduire un nom.");
                    rk.SetValue("InvalidCharacter", @"Vous avez écrit un caractère pas valide, essayez svp encore.");
                    rk.SetValue("RunError", @"Désolé, mais il n'était pas possible d'ouvrir ce lien.");
                    rk.SetValue("NameUsed", @"Nom déjà utilisé, svp choisir un autre.");
                    rk.SetValue("ProcessError", @"Il y a eu une erreur pendant cette opération. Svp réinstaller le programme pour résoudre ce problème.");
                    rk.SetValue("ExitQuestion", @"Voulez-vous vraiment fermer le programme?");
                    rk.SetValue("GoTo", @"Aller à ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"Le lien ""xx"" existe déjà, voulez-vous le remplacer?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"Le groupe ""xx"" existe déjà, voulez-vous le remplacer?");
                    rk.SetValue("Ok", @"OK");
                    rk.SetValue("Cancel", @"Annuler");
                    rk.SetValue("Yes", @"Oui");
                    rk.SetValue("No", @"Non");
                    rk.SetValue("Change", @"Changer");
                    rk.SetValue("NameICompanyNameI", @"Nom / Compagnie:");
                    rk.SetValue("ControlCodeI", @"Clé de contrôle:");
                    rk.SetValue("RegistrationCodeI", @"Clé de license:");
                    rk.SetValue("RegisterIt", @"Enregistrer");
                    rk.SetValue("ThankYouI", @"Merci!");
                    rk.SetValue("RegistrationNotOk", @"Désolées, mais vos données d'enregistrement ne sont pas correctes. Svp recommencer.");
                    rk.SetValue("BrowseI", @"Passez en revue...");
                    rk.SetValue("ChooseIconFromList", @"Choisissez une icône de la liste");
                    rk.SetValue("ChooseThemeFromList", @"Choisissez un thème de la liste");
                    rk.SetValue("ChooseGroupFromList", @"Choisissez le groupe de la liste");
                    rk.SetValue("DownloadMore", @"Télécharger d'autres thèmes");
                    rk.SetValue("Library", @"Bibliothèque");
                    rk.SetValue("LanguageI", @"Langue:");
                    rk.SetValue("BuyRegistrationCode", @"Acheter la clé de licence");
                    rk.SetValue("RegisterAndUse", @"Enregistrer et utiliser le programme");
                    rk.SetValue("ContinueUseTrial", @"Continuer à utiliser les 30 jours d'essai gratuit");
                    rk.SetValue("ForBuyInternetRequired", @"Pour acquérir la clé de licence, il est nécessaire d'être connecté à Internet.");
                    rk.SetValue("IfNotConnectedUrl", @"Si vous n'êtes pas connecté, svp insérez la prochaine adresse dans un ordinateur connecté:");
                    rk.SetValue("InsertRegistrationForUseI", @"Introduisez vos données d'enregistrement pour l'utilisation du programme:");
                    rk.SetValue("CheckForUpdate", @"Recherche de mises à jour");
                    rk.SetValue("Updates", @"Mises à jour");
                    rk.SetValue("CheckAutoUpdates", @"Recherche de mises à jour au démarrage");
                    rk.SetValue("NoInternetConnection", @"Désolé, mais il n'était pas possible du établir à connection Internet.");
                    rk.SetValue("LatestVersion", @"Vous avez la dernière version. Il n'y a pas de nouvelles mises à jour disponibles.");
                    rk.SetValue("NewVersionAvailable", @"Il y a une nouvelle version disponible. Voulez-vous mettre à jour maintenant?");
                    rk.SetValue("NewVersionAvailableBallon", @"Il y a une nouvelle version disponible. Cliquetez ici pour le télécharger.");
                    rk.SetValue("UpdateDisabled", @"Actuellement ce service n'est pas disponible. Svp essai encore plus tard.");
                    rk.SetValue("ShortcutKeys", @"Touches de raccourci");
                    rk.SetValue("ProxySettings", @"Paramètres Proxy");
                    rk.SetValue("EnableProxySettings", @"Activez");
                    rk.SetValue("UseBrowserSettings", @"Utilisé le paramètres du browser");
                    rk.SetValue("UseHTTPProxyI", @"Utilisé le paramètres HTTP:");
                    rk.SetValue("AddressIPI", @"Addresse:");
                    rk.SetValue("PortI", @"Port:");
                    break;

                // Id 3: Spanish texts, with the same value names as the other branches.
                case 3:

                    // The language-name value for id 3 holds Español.
                    rk.SetValue("English", @"Español");
                    rk.SetValue("Show", @"Mostrar");
                    rk.SetValue("Hide", @"Esconder");
                    rk.SetValue("Exit", @"Salir");
                    rk.SetValue("HideISettings", @"Esconder / Configuración");
                    rk.SetValue("New", @"Nuevo");
                    rk.SetValue("Rename", @"Renombrar");
                    rk.SetValue("Delete", @"Borrar");
                    rk.SetValue("OpenFolder", @"Abrir carpeta");
                    rk.SetValue("RefreshIRepair", @"Actualizar / Reparar");
                    rk.SetValue("Open", @"Abrir");
                    rk.SetValue("Copy", @"Copiar");
                    rk.SetValue("Paste", @"Pegar");
                    rk.SetValue("ChangeIcon", @"Cambiar icono");
                    rk.SetValue("Properties", @"Propiedad");
                    rk.SetValue("SortByName", @"Ordenar por nombre");
                    rk.SetValue("About", @"Acerca de");
                    rk.SetValue("DaysRemaining", @"días restantes");
                    rk.SetValue("ProductLicencedToI", @"Licencia de usuario concedido a:");
                    rk.SetValue("LicenseTypeI", @"Tipo de la licencia:");
                    rk.SetValue("AboutIRegistration", @"Acerca de / Registrar");
                    rk.SetValue("Registration", @"Registrar");
                    rk.SetValue("WebPage", @"Web page");
                    rk.SetValue("Settings", @"Configuración");
                    rk.SetValue("ControlPanel", @"Panel de control");
                    rk.SetValue("MyDocuments", @"Mis documentos");
                    rk.SetValue("MyComputer", @"Mi computadora");
                    rk.SetValue("Search", @"Buscar");
                    rk.SetValue("Run", @"Ejecutar");
                    rk.SetValue("ShutDown", @"Finalizar computadora");
                    rk.SetValue("BackColor", @"Color de fondo");
                    rk.SetValue("TextColor", @"Color de texto");
                    rk.SetValue("Default", @"Predeterminados");
                    rk.SetValue("Custom", @"Personal");
                    rk.SetValue("Language", @"Idioma");
                    rk.SetValue("IconText", @"Texto de iconos");
                    rk.SetValue("IconSize", @"Tamaño de iconos");
                    rk.SetValue("Normal32", @"Pequeños");
                    rk.SetValue("Large48", @"Grandes");
                    rk.SetValue("WindowSize", @"Tamaño de la ventana");
                    rk.SetValue("Automatic", @"Automática");
                    rk.SetValue("Manual", @"Manual");
                    rk.SetValue("CenterWindowScreen", @"Centre la ventana");
                    rk.SetValue("Advanced", @"Avanzado");
                    rk.SetValue("ActivateOpenMenu", @"Active el menú ""Abrir""");
                    rk.SetValue("ActivateExitWindow", @"Active la ventana ""Salir""");
                    rk.SetValue("ActivateAutoRun", @"Active el comenzar automático");
                    rk.SetValue("ActivateFadingEffect", @"Active el efecto de disolverse");
                    rk.SetValue("SetSettingsAsDefault", @"Salvar la configuración predeterminada");
                    rk.SetValue("Themes", @"Temas");
                    rk.SetValue("DefaultWindow", @"Ventana predeterminada");
                    rk.SetValue("LastGroup", @"Grupo pasado");
                    rk.SetValue("DontShowAgain", @"No muestre otra vez");
                    rk.SetValue("ApplyToAll", @"Apliqúese a todos");
                    rk.SetValue("AddLink", @"Añadir acoplamiento");
                    rk.SetValue("NewLink", @"Nuevo acoplamiento");
                    rk.SetValue("RenameGroup", @"Renombrar grupo");
                    rk.SetValue("RenameLink", @"Renombrar acoplamiento");
                    rk.SetValue("DeleteGroup", @"Remover grupo");
                    rk.SetValue("DeleteLink", @"Remover acoplamiento");
                    rk.SetValue("NewGroup", @"Nuevo grupo");
                    rk.SetValue("SettingsAsDefault", @"Configuración predeterminada");
                    rk.SetValue("OverwriteLink", @"Sobreescribir el acoplamiento");
                    rk.SetValue("OverwriteGroup", @"Sobreescribir el grupo");
                    rk.SetValue("InsertNewNameI", @"Introducir un nombre nuevo:");
                    rk.SetValue("InsertNameI", @"Introducir el nombre:");
                    // The inverted question mark is part of the verbatim text. The xx marker still
                    // sits inside doubled quotes after it.
                    rk.SetValue("DeleteGroupQuestion", @"¿Suprimir el grupo ""xx""?");
                    rk.SetValue("DeleteThemeQuestion", @"¿Suprimir el tema ""xx""?");
                    rk.SetValue("DeleteLinkQuestion", @"¿Suprimir el acoplamiento ""xx""?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"¿Usted desea fijar sus ajustes como defecto para los nuevos usuarios?");
                    rk.SetValue("EndOk", @"La operación fue terminada con éxito.");
                    rk.SetValue("EndNotOk", @"La operación ha encontrado un problema.");
                    rk.SetValue("Error", @"Error");
                    rk.SetValue("PleaseInsertName", @"Por favor introducir un nombre.");
                    rk.SetValue("InvalidCharacter", @"Usted ha incorporado un carácter inválido, intenta por favor otra vez.");
                    rk.SetValue("RunError", @"Apesadumbrado, pero no era posible comenzar este acoplamiento.");
                    rk.SetValue("NameUsed", @"El nombre usado ya, elige otro por favor.");
                    rk.SetValue("ProcessError", @"Había un error durante esta operación. Reinstala por favor el programa para la resolución de este problema.");
                    rk.SetValue("ExitQuestion", @"¿Usted realmente desea cerrar el programa?");
                    rk.SetValue("GoTo", @"Ir a ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"¿El acoplamiento ""xx"" existe ya, usted desea sobreescribir?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"¿El grupo ""xx"" existe ya, usted desea sobreescribir?");
                    rk.SetValue("Ok", @"OK");
                    rk.SetValue("Cancel", @"Cancelar");
                    rk.SetValue("Yes", @"Sí");
                    rk.SetValue("No", @"No");
                    rk.SetValue("Change", @"Cambiar");
                    rk.SetValue("NameICompanyNameI", @"Nombre / Compañía:");
                    rk.SetValue("ControlCodeI", @"Llave de control:");
                    rk.SetValue("RegistrationCodeI", @"Llave de licencia:");
                    rk.SetValue("RegisterIt", @"Registrar");
                    rk.SetValue("ThankYouI", @"¡Gracias!");
                    rk.SetValue("RegistrationNotOk", @"Apesadumbrado, pero sus datos del registro no están correctos. Intente por favor otra vez.");
                    rk.SetValue("BrowseI", @"Hojee...");
                    rk.SetValue("ChooseIconFromList", @"Elija un icono en la lista");
                    rk.SetValue("ChooseThemeFromList", @"Elija un tema en la lista");
                    rk.SetValue("ChooseGroupFromList", @"Elija el grupo en la lista");
                    rk.SetValue("DownloadMore", @"Descarga otros temas");
                    rk.SetValue("Library", @"Biblioteca");
                    rk.SetValue("LanguageI", @"Idioma:");
                    rk.SetValue("BuyRegistrationCode", @"Comprar la llave de licencia");
                    rk.SetValue("RegisterAndUse", @"Registrar y utilice el programa");
                    rk.SetValue("ContinueUseTrial", @"Continúe utilizando los 30 días de evaluación");
                    rk.SetValue("ForBuyInternetRequired", @"Para la compra de la llave de licencia, es necesario tener una conexión del Internet.");
                    rk.SetValue("IfNotConnectedUrl", @"Si usted no está conectado, inserte por favor la dirección siguiente en una computadora conectada:");
                    rk.SetValue("InsertRegistrationForUseI", @"Inserte sus datos del registro para el uso del programa:");
                    rk.SetValue("CheckForUpdate", @"Buscar actualizaciones");
                    rk.SetValue("Updates", @"Actualizaciones");
                    rk.SetValue("CheckAutoUpdates", @"Buscar actualizaciones a la comenzar");
                    rk.SetValue("NoInternetConnection", @"Apesadumbrado, pero no era posible de tener una conexión del Internet.");
                    rk.SetValue("LatestVersion", @"Usted tiene la versión más última. No hay nuevas actualizaciones disponibles.");
                    rk.SetValue("NewVersionAvailable", @"Hay una nueva versión disponible. ¿Usted actualizar ahora?");
                    rk.SetValue("NewVersionAvailableBallon", @"Hay una nueva versión disponible. Chasque aquí para el descargar.");
                    rk.SetValue("UpdateDisabled", @"Actualmente este servicio no es disponible. Por favor intento otra vez más adelante.");
                    rk.SetValue("ShortcutKeys", @"Teclas de acceso directo");
                    rk.SetValue("ProxySettings", @"Configuración Proxy");
                    rk.SetValue("EnableProxySettings", @"Active");
                    rk.SetValue("UseBrowserSettings", @"Utilice la configuración del browser");
                    rk.SetValue("UseHTTPProxyI", @"Utilice la configuración HTTP:");
                    rk.SetValue("AddressIPI", @"Dirección:");
                    rk.SetValue("PortI", @"Puerto:");
                    break;

                // Id 4: Italian texts.
                case 4:

                    // The language-name value for id 4 holds Italiano.
                    rk.SetValue("English", @"Italiano");
                    rk.SetValue("Show", @"Mostra");
                    rk.SetValue("Hide", @"Nascondi");
                    rk.SetValue("Exit", @"Esci");
                    rk.SetValue("HideISettings", @"Nascondi / Impostazioni");
                    rk.SetValue("New", @"Nuovo");
                    rk.SetValue("Rename", @"Rinomina");
                    rk.SetValue("Delete", @"Elimina");
                    rk.SetValue("OpenFolder", @"Apri cartella");
                    rk.SetValue("RefreshIRepair", @"Aggiorna / Ripara");
                    rk.SetValue("Open", @"Apri");
                    rk.SetValue("Copy", @"Copia");
                    rk.SetValue("Paste", @"Incolla");
                    rk.SetValue("ChangeIcon", @"Cambia icona");
                    rk.SetValue("Properties", @"Proprietà");
                    rk.SetValue("SortByName", @"Ordina per nome");
                    rk.SetValue("About", @"Informazioni su");
                    rk.SetValue("DaysRemaining", @"giorni rimanenti");
                    rk.SetValue("ProductLicencedToI", @"Questo prodotto è concesso in licenza a:");
                    rk.SetValue("LicenseTypeI", @"Tipo di licenza:");
                    rk.SetValue("AboutIRegistration", @"Informazioni su / Registrazione");
                    rk.SetValue("Registration", @"Registrazione");
                    rk.SetValue("WebPage", @"Web page");
                    rk.SetValue("Settings", @"Impostazioni");
                    rk.SetValue("ControlPanel", @"Pannello di controllo");
                    rk.SetValue("MyDocuments", @"Documenti");
                    rk.SetValue("MyComputer", @"Risorse del computer");
                    rk.SetValue("Search", @"Cerca");
                    rk.SetValue("Run", @"Esegui");
                    rk.SetValue("ShutDown", @"Spegni computer");
                    rk.SetValue("BackColor", @"Colore di sfondo");
                    rk.SetValue("TextColor", @"Colore del testo");
                    rk.SetValue("Default", @"Predefinito");
                    rk.SetValue("Custom", @"Personalizzato");
                    rk.SetValue("Language", @"Lingua");
                    rk.SetValue("IconText", @"Testo delle icone");
                    rk.SetValue("IconSize", @"Dimensione delle icone");
                    rk.SetValue("Normal32", @"Normale");
                    rk.SetValue("Large48", @"Grande");
                    rk.SetValue("WindowSize", @"Dimensione della finestra");
                    rk.SetValue("Automatic", @"Automatica");
                    rk.SetValue("Manual", @"Manuale");
                    rk.SetValue("CenterWindowScreen", @"Centra la finestra");
                    rk.SetValue("Advanced", @"Avanzate");
                    rk.SetValue("ActivateOpenMenu", @"Attiva il menu ""Apri""");
                    rk.SetValue("ActivateExitWindow", @"Attiva la finestra ""Esci""");
                    rk.SetValue("ActivateAutoRun", @"Attiva l'avvio automatico");
                    rk.SetValue("ActivateFadingEffect", @"Attiva l'effetto dissolvenza");
                    rk.SetValue("SetSettingsAsDefault", @"Salva le impostazioni come predefinite");
                    rk.SetValue("Themes", @"Temi");
                    rk.SetValue("DefaultWindow", @"Finestra predefinita");
                    rk.SetValue("LastGroup", @"Ultimo gruppo");
                    rk.SetValue("DontShowAgain", @"Non mostrare più");
                    rk.SetValue("ApplyToAll", @"Applica a tutti");
                    rk.SetValue("AddLink", @"Aggiungi collegamento");
                    rk.SetValue("NewLink", @"Nuovo collegamento");
                    rk.SetValue("RenameGroup", @"Rinomina gruppo");
                    rk.SetValue("RenameLink", @"Rinomina collegamento");
                    rk.SetValue("DeleteGroup", @"Elimina gruppo");
                    rk.SetValue("DeleteLink", @"Elimina collegamento");
                    rk.SetValue("NewGroup", @"Nuovo gruppo");
                    rk.SetValue("SettingsAsDefault", @"Impostazioni come predefinite");
                    rk.SetValue("OverwriteLink", @"Sostituisci il collegamento");
                    rk.SetValue("OverwriteGroup", @"Sostituisci il gruppo");
                    rk.SetValue("InsertNewNameI", @"Inserisci il nuovo nome:");
                    rk.SetValue("InsertNameI", @"Inserisci il nome:");
                    rk.SetValue("DeleteGroupQuestion", @"Eliminare il gruppo ""xx""?");
                    rk.SetValue("DeleteThemeQuestion", @"Eliminare il tema ""xx""?");
                    rk.SetValue("DeleteLinkQuestion", @"Eliminare il collegamento ""xx""?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"Vuoi salvare le tue impostazioni come predefinite per i nuovi utenti?");
                    rk.SetValue("EndOk", @"L'operazione è stata completata con successo.");
                    rk.SetValue("EndNotOk", @"L'operazione ha riscontrato un problema.");
                    rk.SetValue("Error", @"Errore");
                    rk.SetValue("PleaseInsertName", @"Per favore inserisci un nome.");
                    rk.SetValue("InvalidCharacter", @"Hai inserito un carattere invalido, per favore riprova.");
                    rk.SetValue("RunError", @"Non è stato possibile aprire il collegamento.");
                    rk.SetValue("NameUsed", @"Nome già in uso, per favore scegli un altro.");
                    rk.SetValue("ProcessError", @"C'é stato un errore durante questa operazione. Per favore rinstalla il programma per risolvere il problema.");
                    rk.SetValue("ExitQuestion", @"Sicuro di voler chiudere il programma?");
                    rk.SetValue("GoTo", @"Vai a ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"Il collegamento ""xx"" è già esistente, vuoi sostituirlo?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"Il gruppo ""xx"" è già esistente, vuoi sostituirlo?");
                    rk.SetValue("Ok", @"OK");
                    rk.SetValue("Cancel", @"Annulla");
                    rk.SetValue("Yes", @"Sì");
                    rk.SetValue("No", @"No");
                    rk.SetValue("Change", @"Cambia");
                    rk.SetValue("NameICompanyNameI", @"Nome / Azienda:");
                    rk.SetValue("ControlCodeI", @"Codice di controllo:");
                    rk.SetValue("RegistrationCodeI", @"Codice di registrazione:");
                    rk.SetValue("RegisterIt", @"Registra");
                    rk.SetValue("ThankYouI", @"Grazie!");
                    rk.SetValue("RegistrationNotOk", @"Spiacente, ma i tuoi dati di registrazione non sono corretti. Per favore riprova.");
                    rk.SetValue("BrowseI", @"Sfoglia...");
                    rk.SetValue("ChooseIconFromList", @"Scegli un'icona dalla lista");
                    rk.SetValue("ChooseThemeFromList", @"Scegli un tema dalla lista");
                    rk.SetValue("ChooseGroupFromList", @"Scegli un gruppo dalla lista");
                    rk.SetValue("DownloadMore", @"Scarica altri temi");
                    rk.SetValue("Library", @"Libreria");
                    rk.SetValue("LanguageI", @"Lingua:");
                    rk.SetValue("BuyRegistrationCode", @"Compra il codice di registrazione");
                    rk.SetValue("RegisterAndUse", @"Registra e usa il programma");
                    rk.SetValue("ContinueUseTrial", @"Continua ad usare la prova di 30 giorni");
                    rk.SetValue("ForBuyInternetRequired", @"Per comprare il codice di registrazione, è necessario essere connessi a Internet.");
                    rk.SetValue("IfNotConnectedUrl", @"Se non hai un collegamento, per favore inserisci l'indirizzo seguente in un computer connesso:");
                    rk.SetValue("InsertRegistrationForUseI", @"Inserisci i dati di registrazione per usare il programma:");
                    rk.SetValue("CheckForUpdate", @"Cerca aggiornamenti");
                    rk.SetValue("Updates", @"Aggiornamenti");
                    rk.SetValue("CheckAutoUpdates", @"Cerca aggiornamenti all'avvio");
                    rk.SetValue("NoInternetConnection", @"Spiacente, ma non è stato possibile stabilire una connessione a Internet.");
                    rk.SetValue("LatestVersion", @"Hai la versione più recente. Non ci sono nuovi aggiornamenti disponibili.");
                    rk.SetValue("NewVersionAvailable", @"È disponibile una nuova versione. Vuoi aggiornare adesso?");
                    rk.SetValue("NewVersionAvailableBallon", @"È disponibile una nuova versione. Clicca qui per scaricarla.");
                    rk.SetValue("UpdateDisabled", @"Attualmente questo servizio non è disponibile. Per favore riprovate più tardi.");
                    rk.SetValue("ShortcutKeys", @"Tasti di scelta rapida");
                    rk.SetValue("ProxySettings", @"Configurazione Proxy");
                    rk.SetValue("EnableProxySettings", @"Attiva");
                    rk.SetValue("UseBrowserSettings", @"Usa le impostazioni del Browser");
                    rk.SetValue("UseHTTPProxyI", @"Usa le impostazioni HTTP:");
                    rk.SetValue("AddressIPI", @"Indirizzo:");
                    rk.SetValue("PortI", @"Porta:");
                    break;

                // Id 5, the highest id that GetId accepts: Hungarian texts.
                case 5:
                    // The language-name value for id 5 holds Magyar.
                    rk.SetValue("English", @"Magyar");
                    rk.SetValue("Show", @"Megjelenítés");
                    rk.SetValue("Hide", @"Elrejtés");
                    rk.SetValue("Exit", @"Kilépés");
                    rk.SetValue("HideISettings", @"Elrejtés / Beállítások");
                    rk.SetValue("New", @"Új");
                    rk.SetValue("Rename", @"Átnevezés");
                    rk.SetValue("Delete", @"Törlés");
                    rk.SetValue("OpenFolder", @"Mappa megnyitása");
                    rk.SetValue("RefreshIRepair", @"Frissítés / Kijavítás");
                    rk.SetValue("Open", @"Megnyitás");
                    rk.SetValue("Copy", @"Másolás");
                    rk.SetValue("Paste", @"Beillesztés");
                    rk.SetValue("ChangeIcon", @"Ikon módosítása");
                    rk.SetValue("Properties", @"Tulajdonságok");
                    rk.SetValue("SortByName", @"Rendezés név szerint");
                    rk.SetValue("About", @"Névjegy");
                    rk.SetValue("DaysRemaining", @"nap van még hátra");
                    rk.SetValue("ProductLicencedToI", @"A terméket licencelte:");
                    rk.SetValue("LicenseTypeI", @"Licenc típusa:");
                    rk.SetValue("AboutIRegistration", @"Névjegy / Regisztráció");
                    rk.SetValue("Registration", @"Regisztráció");
                    rk.SetValue("WebPage", @"Honlap");
                    rk.SetValue("Settings", @"Beállítások");
                    rk.SetValue("ControlPanel", @"Vezérlőpult");
                    rk.SetValue("MyDocuments", @"Dokumentumok");
                    rk.SetValue("MyComputer", @"Sajátgép");
                    rk.SetValue("Search", @"Keresés");
                    rk.SetValue("Run", @"Futtatás");
                    rk.SetValue("ShutDown", @"Leállítás");
                    rk.SetValue("BackColor", @"Háttérszín");
                    rk.SetValue("TextColor", @"Szöveg szín");
                    rk.SetValue("Default", @"Alapértelmezett");
                    rk.SetValue("Custom", @"Egyéni");
                    rk.SetValue("Language", @"Nyelv");
                    rk.SetValue("IconText", @"Ikon felirata");
                    rk.SetValue("IconSize", @"Ikonméret");
                    rk.SetValue("Normal32", @"Normál");
                    rk.SetValue("Large48", @"Nagy");
                    rk.SetValue("WindowSize", @"Ablak mérete");
                    rk.SetValue("Automatic", @"Automatikus");
                    rk.SetValue("Manual", @"Kézi");
                    rk.SetValue("CenterWindowScreen", @"Az ablak közepére");
                    rk.SetValue("Advanced", @"Speciális");
                    // This text begins with a quoted word, so the verbatim literal opens with
                    // three quotes: one starts the literal and the doubled pair writes the quote
                    // character.
                    rk.SetValue("ActivateOpenMenu", @"""Megnyitás"" menü engedélyezése");
                    rk.SetValue("ActivateExitWindow", @"""Kilépés"" engedélyezése");
                    rk.SetValue("ActivateAutoRun", @"Automatikus indítás engedélyezése");
                    rk.SetValue("ActivateFadingEffect", @"Elhalványulás engedélyezése");
                    rk.SetValue("SetSettingsAsDefault", @"Beállítások alkalmazása alapértelmezettként");
                    rk.SetValue("Themes", @"Témák");
                    rk.SetValue("DefaultWindow", @"Alapértelmezett ablak");
                    rk.SetValue("LastGroup", @"Legutóbbi csoport");
                    rk.SetValue("DontShowAgain", @"Ne mutassa többet");
                    rk.SetValue("ApplyToAll", @"Mindhez alkalmaz");
                    rk.SetValue("AddLink", @"Parancsikon hozzáadása");
                    rk.SetValue("NewLink", @"Új parancsikon");
                    rk.SetValue("RenameGroup", @"Csoport átnevezése");
                    rk.SetValue("RenameLink", @"Parancsikon átnevezése");
                    rk.SetValue("DeleteGroup", @"Csoport törlése");
                    rk.SetValue("DeleteLink", @"Parancsikon törlése");
                    rk.SetValue("NewGroup", @"Új csoport");
                    rk.SetValue("SettingsAsDefault", @"Beállít alapértelmezettként");
                    rk.SetValue("OverwriteLink", @"Parancsikon felülírása");
                    rk.SetValue("OverwriteGroup", @"Csoport felülírása");
                    rk.SetValue("InsertNewNameI", @"Új név megadása:");
                    rk.SetValue("InsertNameI", @"Név megadása:");
                    rk.SetValue("DeleteGroupQuestion", @"Biztos benne, hogy törli a(z) ""xx"" csoportot?");
                    rk.SetValue("DeleteThemeQuestion", @"Biztos benne, hogy törli a(z) ""xx"" témát?");
                    rk.SetValue("DeleteLinkQuestion", @"Biztos benne, hogy törli a(z) ""xx"" parancsikont?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"Szeretné a saját beállításait alkalmazni az új felhasználók részére?");
                    rk.SetValue("EndOk", @"A művelet sikeresen befejeződött.");
                    rk.SetValue("EndNotOk", @"A művelet során hiba történt.");
                    rk.SetValue("Error", @"Hiba");
                    rk.SetValue("PleaseInsertName", @"Kérem adjon meg egy nevet.");
                    rk.SetValue("InvalidCharacter", @"Ön egy érvénytelen karaktert használt. Kérem próbálja meg újra.");
                    rk.SetValue("RunError", @"Az elindítás nem sikerült.");
                    rk.SetValue("NameUsed", @"A megadott név már foglalt. Kérem adjon meg egy másikat.");
                    rk.SetValue("ProcessError", @"Hiba történt a művelet végrehajtása során. Kérem telepítse újra a programot a hiba elhárításához.");
                    rk.SetValue("ExitQuestion", @"Biztos benne, hogy bezárja a programot?");
                    rk.SetValue("GoTo", @"Ugrás ide: ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"A(z) ""xx"" parancsikon már létezik, felülírja?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"A(z) ""xx"" csoport már létezik, felülírja?");
                    rk.SetValue("Ok", @"OK");
                    rk.SetValue("Cancel", @"Mégse");
                    rk.SetValue("Yes", @"Igen");
                    rk.SetValue("No", @"Nem");
                    rk.SetValue("Change", @"Módosítás");
                    rk.SetValue("NameICompanyNameI", @"Név / Vállalat:");
                    rk.SetValue("ControlCodeI", @"Ellenőrző kód:");
                    rk.SetValue("RegistrationCodeI", @"Regisztrációs kód:");
                    rk.SetValue("RegisterIt", @"Regisztrál");
                    rk.SetValue("ThankYouI", @"Köszönjük!");
                    rk.SetValue("RegistrationNotOk", @"Elnézést, de a regisztrálási adatai hibásak. Kérem próbálja újra.");
                    // This value uses the single ellipsis character. Text returns it unchanged,
                    // like every other value.
                    rk.SetValue("BrowseI", @"Tallózás…");
                    rk.SetValue("ChooseIconFromList", @"Válasszon egy ikont a listából");
                    rk.SetValue("ChooseThemeFromList", @"Válasszon egy témát a listából");
                    rk.SetValue("ChooseGroupFromList", @"Válasszon egy csoportot a listából");
                    rk.SetValue("DownloadMore", @"Továbbiak letöltése");
                    rk.SetValue("Library", @"Könyvtár");
                    rk.SetValue("LanguageI", @"Nyelv:");
                    rk.SetValue("BuyRegistrationCode", @"Regisztrációs kód megvásárlása");
                    rk.SetValue("RegisterAndUse", @"Regisztrálás és a program használata");
                    rk.SetValue("ContinueUseTrial", @"A 30 napos próbaverzió használata");
                    rk.SetValue("ForBuyInternetRequired", @"A regisztrációs kód megvásárlásához internetkapcsolat szükséges.");
                    rk.SetValue("IfNotConnectedUrl", @"Ha nem rendelkezik internetkapcsolattal látogasson el a következő címre egy másik gépről és adja meg az adatait:");
                    rk.SetValue("InsertRegistrationForUseI", @"Adja meg a regisztrálási adatait a program használatához:");
                    rk.SetValue("CheckForUpdate", @"Frissítések ellenőrzése");
                    rk.SetValue("Updates", @"Frissítés");
                    rk.SetValue("CheckAutoUpdates", @"Frissítések ellenőrzése indításkor");
                    rk.SetValue("NoInternetConnection", @"Elnézést, de nem lehetett létrehozni az internetkapcsolatot.");
                    rk.SetValue("LatestVersion", @"Ön a legújabb verzióval rendelkezik. Nem érhetők el frissítések.");
                    rk.SetValue("NewVersionAvailable", @"Újabb verzió érhető el. Szeretne frissíteni most?");
                    rk.SetValue("NewVersionAvailableBallon", @"Újabb verzió érhető el. Kattintson ide a letöltéshez.");
                    rk.SetValue("UpdateDisabled", @"A kiszolgáló jelenleg nem érhető el. Kérem próbálja meg később.");
                    rk.SetValue("ShortcutKeys", @"Gyorsbillentyűk");
                    rk.SetValue("ProxySettings", @"Proxy beállítások");
                    rk.SetValue("EnableProxySettings", @"Engedélyez");
                    rk.SetValue("UseBrowserSettings", @"A böngésző beállításainak használata");
                    rk.SetValue("UseHTTPProxyI", @"HTTP beállítások használata:");
                    rk.SetValue("AddressIPI", @"Cím:");
                    rk.SetValue("PortI", @"Port:");
                    break;
                    
                // Catches 0 and every id without its own case, including negatives and values
                // above 5, and writes English. GetId resets an out-of-range id to 0 for this
                // reason: both values map to this same set, so the stored id and the stored texts
                // keep agreeing.
                default:
                    // For the English set, the language-name value is simply English.
                    rk.SetValue("English", @"English");
                    rk.SetValue("Show", @"Show");
                    rk.SetValue("Hide", @"Hide");
                    rk.SetValue("Exit", @"Exit");
                    rk.SetValue("HideISettings", @"Hide / Settings");
                    rk.SetValue("New", @"New");
                    rk.SetValue("Rename", @"Rename");
                    rk.SetValue("Delete", @"Delete");
                    rk.SetValue("OpenFolder", @"Open Folder");
                    rk.SetValue("RefreshIRepair", @"Refresh / Repair");
                    rk.SetValue("Open", @"Open");
                    rk.SetValue("Copy", @"Copy");
                    rk.SetValue("Paste", @"Paste");
                    rk.SetValue("ChangeIcon", @"Change Icon");
                    rk.SetValue("Properties", @"Properties");
                    rk.SetValue("SortByName", @"Sort by Name");
                    rk.SetValue("About", @"About");
                    rk.SetValue("DaysRemaining", @"days remaining");
                    rk.SetValue("ProductLicencedToI", @"This product is licensed to:");
                    rk.SetValue("LicenseTypeI", @"License type:");
                    rk.SetValue("AboutIRegistration", @"About / Registration");
                    rk.SetValue("Registration", @"Registration");
                    rk.SetValue("WebPage", @"Web Page");
                    rk.SetValue("Settings", @"Settings");
                    rk.SetValue("ControlPanel", @"Control Panel");
                    rk.SetValue("MyDocuments", @"My Documents");
                    rk.SetValue("MyComputer", @"My Computer");
                    rk.SetValue("Search", @"Search");
                    rk.SetValue("Run", @"Run");
                    rk.SetValue("ShutDown", @"Shut Down");
                    rk.SetValue("BackColor", @"Background Color");
                    rk.SetValue("TextColor", @"Text Color");
                    rk.SetValue("Default", @"Default");
                    rk.SetValue("Custom", @"Custom");
                    rk.SetValue("Language", @"Language");
                    rk.SetValue("IconText", @"Icon Text");
                    rk.SetValue("IconSize", @"Icon Size");
                    rk.SetValue("Normal32", @"Normal");
                    rk.SetValue("Large48", @"Large");
                    rk.SetValue("WindowSize", @"Window Size");
                    rk.SetValue("Automatic", @"Automatic");
                    rk.SetValue("Manual", @"Manual");
                    rk.SetValue("CenterWindowScreen", @"Center the Window");
                    rk.SetValue("Advanced", @"Advanced");
                    // Stored as Activate the "Open" Menu, because each doubled quote collapses to
                    // a single one.
                    rk.SetValue("ActivateOpenMenu", @"Activate the ""Open"" Menu");
                    rk.SetValue("ActivateExitWindow", @"Activate the ""Exit"" Window");
                    rk.SetValue("ActivateAutoRun", @"Activate the Auto Run");
                    rk.SetValue("ActivateFadingEffect", @"Activate the Fading Effect");
                    rk.SetValue("SetSettingsAsDefault", @"Set the Settings as Default");
                    rk.SetValue("Themes", @"Themes");
                    rk.SetValue("DefaultWindow", @"Default Window");
                    rk.SetValue("LastGroup", @"Last Group");
                    rk.SetValue("DontShowAgain", @"Don't show again");
                    rk.SetValue("ApplyToAll", @"Apply to all");
                    rk.SetValue("AddLink", @"Add Shortcut");
                    rk.SetValue("NewLink", @"New Shortcut");
                    rk.SetValue("RenameGroup", @"Rename Group");
                    rk.SetValue("RenameLink", @"Rename Shortcut");
                    rk.SetValue("DeleteGroup", @"Delete Group");
                    rk.SetValue("DeleteLink", @"Delete Shortcut");
                    rk.SetValue("NewGroup", @"New Group");
                    rk.SetValue("SettingsAsDefault", @"Settings as Default");
                    rk.SetValue("OverwriteLink", @"Overwrite Shortcut");
                    rk.SetValue("OverwriteGroup", @"Overwrite Group");
                    rk.SetValue("InsertNewNameI", @"Insert the new name:");
                    rk.SetValue("InsertNameI", @"Insert the name:");
                    rk.SetValue("DeleteGroupQuestion", @"Delete the group ""xx""?");
                    rk.SetValue("DeleteThemeQuestion", @"Delete the theme ""xx""?");
                    rk.SetValue("DeleteLinkQuestion", @"Delete the shortcut ""xx""?");
                    rk.SetValue("SetSettingsAsDefaultQuestion", @"Do you want to set your settings as default for the new users?");
                    rk.SetValue("EndOk", @"The operation was completed successfully.");
                    rk.SetValue("EndNotOk", @"The operation has encountered a problem.");
                    rk.SetValue("Error", @"Error");
                    rk.SetValue("PleaseInsertName", @"Please insert a name.");
                    rk.SetValue("InvalidCharacter", @"You have entered an invalid character, please try again.");
                    rk.SetValue("RunError", @"Failure to start this shortcut.");
                    rk.SetValue("NameUsed", @"Name already used, please choose another.");
                    rk.SetValue("ProcessError", @"There was an error during this operation. Please reinstall the program to resolve the problem.");
                    rk.SetValue("ExitQuestion", @"Do you really want to close the program?");
                    // The same xx marker as in the other branches, stored between quotes after the
                    // words Go to.
                    rk.SetValue("GoTo", @"Go to ""xx""");
                    rk.SetValue("LinkExistOverwriteQuestion", @"The shortcut ""xx"" already exist, do you want to overwrite?");
                    rk.SetValue("GroupExistOverwriteQuestion", @"The group ""xx"" already exist, do you want to overwrite?");
                    rk.SetValue("Ok", @"OK");
                    rk.SetValue("Cancel", @"Cancel");
                    rk.SetValue("Yes", @"Yes");
                    rk.SetValue("No", @"No");
                    rk.SetValue("Change", @"Change");
                    rk.SetValue("NameICompanyNameI", @"Name / Company:");
                    rk.SetValue("ControlCodeI", @"Control code:");
                    rk.SetValue("RegistrationCodeI", @"Registration code:");
                    rk.SetValue("RegisterIt", @"Register it");
                    rk.SetValue("ThankYouI", @"Thank you!");
                    rk.SetValue("RegistrationNotOk", @"Sorry, but your registration data are not correct. Please try again.");
                    rk.SetValue("BrowseI", @"Browse...");
                    rk.SetValue("ChooseIconFromList", @"Choose an icon from the list");
                    rk.SetValue("ChooseThemeFromList", @"Choose a theme from the list");
                    rk.SetValue("ChooseGroupFromList", @"Choose a group from the list");
                    rk.SetValue("DownloadMore", @"Download more");
                    rk.SetValue("Library", @"Library");
                    rk.SetValue("LanguageI", @"Language:");
                    rk.SetValue("BuyRegistrationCode", @"Buy the registration code");
                    rk.SetValue("RegisterAndUse", @"Register and use the program");
                    rk.SetValue("ContinueUseTrial", @"Continue to use the 30 days of evaluation");
                    rk.SetValue("ForBuyInternetRequired", @"To purchase the registration code, an Internet connection is required.");
                    rk.SetValue("IfNotConnectedUrl", @"If you don't have an Internet connection, note the following address and enter it in a computer connected:");
                    rk.SetValue("InsertRegistrationForUseI", @"Insert the registration data to use the program:");
                    rk.SetValue("CheckForUpdate", @"Check for Updates");
                    rk.SetValue("Updates", @"Updates");
                    rk.SetValue("CheckAutoUpdates", @"Check for Updates at startup");
                    rk.SetValue("NoInternetConnection", @"Sorry, but was not possible to establish an Internet connection.");
                    rk.SetValue("LatestVersion", @"You have the latest version. There are not new updates available.");
                    rk.SetValue("NewVersionAvailable", @"There is a new version available. Would you like to update now?");
                    rk.SetValue("NewVersionAvailableBallon", @"There is a new version available. Click here to download.");
                    rk.SetValue("UpdateDisabled", @"This service is currently unavailable. Please try again later.");
                    rk.SetValue("ShortcutKeys", @"Shortcut Keys");
                    rk.SetValue("ProxySettings", @"Proxy Settings");
                    rk.SetValue("EnableProxySettings", @"Enable");
                    rk.SetValue("UseBrowserSettings", @"Use the Browser Settings");
                    rk.SetValue("UseHTTPProxyI", @"Use the HTTP Settings:");
                    rk.SetValue("AddressIPI", @"Address:");
                    rk.SetValue("PortI", @"Port:");
                    break;
            }
            // Closes the writable Language handle. Each SetValue has already written its value, so
            // closing only releases the handle.
            rk.Close();
        }

        /// <summary>
        /// Returns the stored text for the value name given in text, in the current language. If
        /// the Language subkey is missing, it writes the English set with id 0. If only this name
        /// is missing, it rebuilds the whole set from the stored id, or from 0 if no id is stored.
        /// It then reads the name again. A name that no branch of SetLanguage writes stays missing,
        /// so the method returns null rather than the empty string. Any exception returns the empty
        /// string. Example: Text("Cancel") with id 4 stored returns Annulla.
        /// </summary>
        public string Text(string text)
        {
            // Returned only when an exception is thrown. On the normal path the read at the end
            // overwrites it, even when that read gives null.
            string rText = "";

            // The whole lookup sits inside this try, including any rebuild through SetLanguage, so
            // a failure while writing also ends in the empty string.
            try
            {
                RegistryKey rk = Registry.CurrentUser;

                // A missing subkey is rebuilt as English with id 0, without checking the stored
                // id. A profile whose Language subkey was removed but whose stored id was, say, 2
                // therefore ends up with id 0 and the English texts.
                if (rk.OpenSubKey(@"Software\Lordero\XStart\Language") == null)
                {
                    // After this call the subkey exists and holds the English set, so the read at
                    // the end finds every name that set defines.
                    this.SetLanguage(0);
                }
                else if (rk.OpenSubKey(@"Software\Lordero\XStart\Language").GetValue(text) == null)
                {
                    // The program key can be opened safely here, because its child, the Language
                    // subkey, was just found to exist. With no stored id, the rebuild falls back
                    // to English.
                    if (rk.OpenSubKey(@"Software\Lordero\XStart").GetValue("Language Id") == null)
                    {
                        this.SetLanguage(0);
                    }
                    else
                    {
                        // The (int) unboxing matches the DWORD that SetLanguage writes. The
                        // rebuild rewrites every text of that language, not only the missing one.
                        // If the name belongs to no set, the rebuild runs again on each later call
                        // for that name.
                        this.SetLanguage((int)rk.OpenSubKey(@"Software\Lordero\XStart").GetValue("Language Id"));
                    }
                }

                // Reads again after any rebuild. GetValue returns an object, and the cast gives
                // null when the name is still absent.
                rText = (string)rk.OpenSubKey(@"Software\Lordero\XStart\Language").GetValue(text);
            }
            catch (Exception e)
            {
            }
            // The result is the stored text, null for a name no set defines, or the empty string
            // after an exception.
            return rText;
        }

        /// <summary>
        /// Returns the stored language id in the range 0 to 5, or -1 when none can be read. That
        /// happens when the program key is missing, the value is missing, or the value does not
        /// unbox to int. A stored id outside 0 to 5 is written back as 0, and 0 is returned; for
        /// example, a stored 7 becomes 0. Only the id changes and the Language subkey is left
        /// alone. That still fits, because SetLanguage wrote English for the out-of-range id, as it
        /// does for 0.
        /// </summary>
        public int GetId()
        {
            // Hive root. Each step below reopens the program key from here.
            RegistryKey rk = Registry.CurrentUser;

            // Starts at 0, but every path either overwrites it or returns before it is used.
            int nLanguageId = 0;

            try
            {
                // If the program key is missing, OpenSubKey returns null and the GetValue call
                // throws, which the catch turns into -1. A missing value returns -1 directly.
                // Either way, -1 is kept apart from the valid ids 0 to 5.
                if (rk.OpenSubKey(@"Software\Lordero\XStart", true).GetValue("Language Id") == null)
                {
                    return -1;
                }
                // The (int) unboxing throws for a value stored with any other type, and that also
                // ends in -1.
                nLanguageId = (int)rk.OpenSubKey(@"Software\Lordero\XStart").GetValue("Language Id");

                // The accepted range covers ids 1 to 5, which have their own cases in SetLanguage,
                // plus 0, which selects the English default.
                if ((nLanguageId < 0) || (nLanguageId > 5))
                {
                    // Out-of-range ids become 0, so the stored id names the English set that
                    // SetLanguage already wrote for them.
                    nLanguageId = 0;
                    // Reopened writable so SetValue can run. From here on rk holds the program key
                    // instead of the hive root.
                    rk = rk.OpenSubKey(@"Software\Lordero\XStart", true);
                    // Written back as an int, so the next call reads 0 and skips this block.
                    rk.SetValue("Language Id", nLanguageId);
                }

                // Returned both for a valid stored id and for one just reset to 0.
                return nLanguageId;
            }
            catch (Exception e)
            {
                // Any failure, from a missing key to a failed cast, gives -1, so no exception
                // leaves this method.
                return -1;
            }

        }
	}
}
