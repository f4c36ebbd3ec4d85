/*
 * Keeps a fixed set of user-interface strings in four languages and serves them by numeric message
 * ID. The public static ints are indexes into every language table, so one ID picks the same
 * message in each language. init builds the English, French, Spanish and Portuguese tables and
 * appends them to Languages in that order, so the position of a table in the list is its language
 * index. setLanguage stores that index in selected, get looks up a message in the chosen table,
 * and getNames lists the display names for a language picker. init must run before get or
 * getNames, because until then the list is empty.
 */
using System;
using System.Collections.Generic;

namespace tFxPet2 {
    /// <summary>
    /// All state is static, so there is one language choice for the whole process. A new language
    /// is added by filling a fresh table in init with the same IDs and appending it to the list.
    /// </summary>
    class Lang {

        /// <summary>
        /// Each constant is a slot index into every language array. Slot NAME holds the language's
        /// own display name, which getNames collects; the other slots hold message text.
        /// </summary>
        public static int NAME = 0;
        public static int MENU_FILE = 1;
        public static int MENU_EXIT = 2;
        public static int MENU_LANGUAGE = 3;
        public static int AUTOMATIC = 4;
        public static int IDENTIFICATION = 5;
        public static int PHONE1 = 6;
        public static int PHONE2 = 7;
        public static int CONFIGURATION = 8;
        public static int READ = 9;
        public static int WRITE = 10;
        public static int CLEAR = 11;
        public static int ERROR_NO_PORT = 12;
        public static int ERROR = 13;
        public static int ERROR_NO_TRANSPONDER = 14;
        public static int ERROR_BAD_APPLICATION = 15;
        public static int ERROR_NO_READER = 16;
        public static int FOUND_IN_MEMORY = 17;
        public static int BAD_VALUE = 18;
        public static int SUCCESS = 19;
        public static int PRELOAD = 20;
        public static int CONFIRMATION = 21;
        public static int READY_TO_WRITE = 22;
        public static int WRITE_PHONES = 23;
        public static int FX_PET_CONNECTED = 24;
        public static int FX_PET_DISCONNECTED = 25;
        public static int ERROR_NO_READER_BUT_FXPET_CONNECTED = 26;
        /// <summary>
        /// The IDs jump from 26 to 32. No table assigns slots 27 to 31, so those entries stay null
        /// in every language.
        /// </summary>
        public static int DELETE_PHONES = 32;
        public static int DELETE_PHONE1 = 33;
        public static int DELETE_PHONE2 = 34;
        public static int DELETE_PHONE3 = 35;
        public static int DELETE_PHONES_PHONES_EMPTY = 36;
        public static int MENU_HELP = 37;
        public static int BT_ALREADY_PAIRED = 38;
        public static int BT_OFF = 39;
        public static int BT_OK = 40;
        public static int BT_PAIRING_ERROR = 41;
        public static int BT_MENU_PAIR = 42;
        public static int BT_MENU_SEARCH = 43;
        public static int APP_UPDATING = 44;
        public static int APP_UPDATED = 45;
        public static int APP_UPDATE_ERROR = 46;
        public static int ERROR_UNEXPECTED_ANSWER = 47;
        public static int ERROR_UNKNOWN = 48;
        public static int ERROR_PLEASE_READ_FIRST = 49;
        public static int APPLOADER_SENDING_APPLICATION = 50;
        public static int APPLOADER_ERROR_LOCK = 51;
        public static int APPLOADER_ERROR_SLICE = 52;
        public static int APPLOADER_READER_LOCKED = 53;
        public static int APPLOADER_READER_UNLOCKED = 54;
        public static int APPLOADER_SUCCESS = 55;
        public static int READ_PHONES = 56;
        /// <summary>
        /// labRead is the highest ID in use at 57. Every table is allocated with 1024 slots, so new
        /// IDs can go up to 1023 without resizing anything.
        /// </summary>
        public static int labRead = 57;

        /// <summary>
        /// Index into Languages of the language get reads from. It starts at 0, the first table
        /// init adds, so English is the default until setLanguage picks another.
        /// </summary>
        private static int selected = 0;
        /// <summary>
        /// One string array per language, in the order init appends them. The list index is the
        /// value setLanguage takes and the position each name has in the getNames result.
        /// </summary>
        private static List<String[]> Languages = new List<String[]>();


        /// <summary>
        /// Fills one array per language and appends it, in the order English, French, Spanish,
        /// Portuguese. Nothing clears Languages first, so a second call appends four more tables.
        /// The indexes of the first four tables are unchanged, but getNames then returns eight
        /// names.
        /// </summary>
        public static void init() {

            // The array is sized far above the highest ID. Any slot this method does not assign
            // keeps the default null, and get returns that null.
            string[] en = new string[1024];

            // The English name is what getNames reports at position 0. It is also the fallback
            // language that setLanguage picks for out-of-range indexes.
            en[NAME] = "English";
            en[MENU_FILE] = "File";
            en[MENU_EXIT] = "Exit";
            en[MENU_LANGUAGE] = "Language";
            en[AUTOMATIC] = "Automatic";
            en[IDENTIFICATION] = "Identification";
            // The leading spaces in PHONE1 and PHONE2 are part of the text and are kept in every
            // language, so the labels come out indented wherever they are shown.
            en[PHONE1] = "   Owner";
            en[PHONE2] = "   Veterinarian";
            en[CONFIGURATION] = "Configuration";
            en[READ] = "Read";
            en[WRITE] = "Write";
            en[CLEAR] = "Back";
            en[ERROR_NO_PORT] = "Error, no serial port found. Please connect the reader and turn it on ...";
            en[ERROR] = "Error";
            en[ERROR_NO_TRANSPONDER] = "No transponder found";
            en[ERROR_BAD_APPLICATION] = "Bad application loaded in reader";
            en[ERROR_NO_READER] = "No reader found";
            en[FOUND_IN_MEMORY] = "found a transponder in reader memory";
            en[BAD_VALUE] = "Bad value";
            en[SUCCESS] = "Success";
            en[PRELOAD] = "No transponder found. Do you want to load data in reader memory ?";
            en[CONFIRMATION] = "Confirmation";
            en[READY_TO_WRITE] = "Reader is ready to write, you can disconnect it from the computer";
            en[WRITE_PHONES] = "Write Phones";
            // The padding spaces in the connected and disconnected texts are kept as written.
            // Their widths differ between languages.
            en[FX_PET_CONNECTED] = "   READER CONNECTED  ";
            en[FX_PET_DISCONNECTED] = "READER DISCONNECTED";
            en[ERROR_NO_READER_BUT_FXPET_CONNECTED] = "No reader found, please be sure to switch on the reader";
            en[DELETE_PHONES] = "Delete Phones";
            en[DELETE_PHONE1] = "Delete owner's phone from chip";
            en[DELETE_PHONE2] = "Delete veterinarian's phone from chip";
            en[DELETE_PHONE3] = "Delete both numbers from chip";
            en[DELETE_PHONES_PHONES_EMPTY] = "Please provide a phone number";
            en[MENU_HELP] = "Help";
            en[BT_OFF] = "No bluetooth module found";
            en[BT_OK] = "Device successfully paired !";
            en[BT_PAIRING_ERROR] = "Pairing error";
            en[BT_ALREADY_PAIRED] = "This device is already paired";
            en[BT_MENU_PAIR] = "Pair device";
            en[BT_MENU_SEARCH] = "Search device";
            en[APP_UPDATING] = "Updating reader ...";
            en[APP_UPDATED] = "Reader has been updated, please scan a transponder again";
            en[APP_UPDATE_ERROR] = "Failed to update";

            // The order of assignment inside a table does not matter, because each value goes to
            // the slot named by its ID.
            en[ERROR_UNKNOWN] = "Unknown error";
            en[ERROR_UNEXPECTED_ANSWER] = "Unexpected answer received from V8";
            en[ERROR_PLEASE_READ_FIRST] = "You need to read a transponder first";

            // Several loader messages end in a newline, which is kept in the text. This suggests
            // they are added one after another to a growing log.
            en[APPLOADER_SENDING_APPLICATION] = "Your firmware is outdate, we are updating it, please dont disconnect the reader. Sending application ...\n";
            en[APPLOADER_ERROR_LOCK] = "error, lock command failed ...\n";
            en[APPLOADER_ERROR_SLICE] = "error, load slice command failed ...\n";
            en[APPLOADER_READER_LOCKED] = "reader is locked, starting to send bytes ...\n";
            en[APPLOADER_READER_UNLOCKED] = "unlocking application.\n";
            en[APPLOADER_SUCCESS] = "success.\n Your reader is now updated.";
            en[READ_PHONES] = "Read";
            en[labRead] = "Before writing a phone in a transponder you must have read the transponder with the reader.";
            // English is added first and therefore gets language index 0.
            Languages.Add(en);


            // The French table gets language index 1. Any ID it does not assign reads as null when
            // French is selected, not as the English text.
            string[] fr = new string[1024];
            fr[NAME] = "Français";
            fr[MENU_FILE] = "Fichier";
            fr[MENU_EXIT] = "Quitter";
            fr[MENU_LANGUAGE] = "Langue";
            fr[AUTOMATIC] = "Automatique";
            fr[IDENTIFICATION] = "Identification";
            fr[PHONE1] = "   Propriétaire";
            fr[PHONE2] = "   Vétérinaire";
            fr[CONFIGURATION] = "Configuration";
            fr[READ] = "Lire";
            fr[WRITE] = "Ecrire";
            fr[CLEAR] = "Arrière";
            fr[ERROR_NO_PORT] = "Erreur, aucun port série détecté. Connecter un lecteur, puis le mettre en marche ...";
            fr[ERROR] = "Erreur";
            fr[ERROR_NO_TRANSPONDER] = "Aucune puce trouvée";
            fr[ERROR_BAD_APPLICATION] = "Mauvaise application chargée dans le lecteur";
            fr[ERROR_NO_READER] = "Aucun lecteur détecté";
            fr[FOUND_IN_MEMORY] = "Puce trouvée dans la mémoire du lecteur";
            fr[BAD_VALUE] = "Mauvaise valeur";
            fr[SUCCESS] = "Succès";
            fr[PRELOAD] = "Aucune puce trouvée. Voulez vous charger les données dans la mémoire du lecteur ?";
            fr[CONFIRMATION] = "Confirmation";
            fr[READY_TO_WRITE] = "Le lecteur est prêt pour écrire, vous pouvez le déconnecter si besoin";
            fr[WRITE_PHONES] = "Ecrire Téléphones";
            fr[FX_PET_CONNECTED] = "  LECTEUR CONNECTÉ  ";
            fr[FX_PET_DISCONNECTED] = "LECTUER DÉCONNECTÉS";
            fr[ERROR_NO_READER_BUT_FXPET_CONNECTED] = "Aucun lecteur trouve, assurez-vous d'allumer le lecteur";
            fr[DELETE_PHONES] = "Supprimer les numéros de téléphone";
            fr[DELETE_PHONE1] = "Supprimer téléphone du propriétaire du chip";
            fr[DELETE_PHONE2] = "Supprimer téléphone vétérinaire du chip";
            fr[DELETE_PHONE3] = "Supprimer les deux numéros de téléphone";
            fr[DELETE_PHONES_PHONES_EMPTY] = "S'il vous plaît fournir un numéro de téléphone";
            fr[MENU_HELP] = "Aider";
            fr[BT_OFF] = "Aucun module bluetooth trouvé";
            fr[BT_OK] = "Périphérique ajouté avec succès !";
            fr[BT_PAIRING_ERROR] = "Appairage impossible";
            fr[BT_ALREADY_PAIRED] = "Ce périphérique est déjà appairé";
            fr[BT_MENU_PAIR] = "Pair device";
            fr[BT_MENU_SEARCH] = "Search device";
            fr[APP_UPDATING] = "Mise à jour du lecteur ...";
            fr[APP_UPDATED] = "Le lecteur a été mis à jour, merci de scanner à nouveau";
            fr[APP_UPDATE_ERROR] = "Echec de la mise à jour";
            fr[ERROR_UNEXPECTED_ANSWER] = "Réponse inattendue du lecteur";
            fr[ERROR_UNKNOWN] = "Erreur inconnue";
            fr[ERROR_PLEASE_READ_FIRST] = "Vous devez d'abord lire une puce";
            fr[APPLOADER_SENDING_APPLICATION] = "application d'envoi ...\n";
            fr[APPLOADER_ERROR_LOCK] = "erreur, commande de verrouillage a échoué ...\n";
            fr[APPLOADER_ERROR_SLICE] = "erreur, commande load tranche pas ...\n";
            fr[APPLOADER_READER_LOCKED] = "lecteur est verrouillé, commence à envoyer des octets ...\n";
            fr[APPLOADER_READER_UNLOCKED] = "demande de déverrouillage.\n";
            fr[APPLOADER_SUCCESS] = "succès.\n";
            fr[READ_PHONES] = "lire téléphone";
            fr[labRead] = "Pour enregistrer un téléphone doit lire la puce en premier. Cliquez pour lire dans le lecteur.";

            // Appending here fixes French at index 1 in Languages and in the array from getNames.
            Languages.Add(fr);


            // The Spanish table gets language index 2. Some of its messages are longer than the
            // English ones, for example the success and no-transponder texts.
            string[] es = new string[1024];
            es[NAME] = "Español";
            es[MENU_FILE] = "Archivo";
            es[MENU_EXIT] = "Salir";
            es[MENU_LANGUAGE] = "Lengua";
            es[AUTOMATIC] = "Automático";
            es[IDENTIFICATION] = "Identificación";
            es[PHONE1] = "   Propietario";
            es[PHONE2] = "   Veterinario";
            es[CONFIGURATION] = "Configuración";
            es[READ] = "Leer";
            es[WRITE] = "Escribir";
            es[CLEAR] = "Atrás";
            es[ERROR_NO_PORT] = "Error, ningun puerto serie detectado.Conecte el lector y luego enciéndalo.";
            es[ERROR] = "Error";
            es[ERROR_NO_TRANSPONDER] = "Ningun chip encontrado. Si acaba de encender el lector lea otra vez el chip.";
            es[ERROR_BAD_APPLICATION] = "Mala aplicacion cargada en el lector";
            es[ERROR_NO_READER] = "Lector no encontrado. Por favor asegurese de que está encendido.";
            es[FOUND_IN_MEMORY] = "Chip encontrado en la memoria del lector";
            es[BAD_VALUE] = "Valor incorrecto";
            es[SUCCESS] = "Enhorabuena. La operación ha sido un éxito.";
            es[PRELOAD] = "Ningun chip encontrado. Quiere usted cargar los datos en la memoria del lector ?";
            es[CONFIRMATION] = "Confirmar";
            es[READY_TO_WRITE] = "El lector esta listo para escribir, puede desconectarlo si lo desea";
            es[WRITE_PHONES] = "Escribir Teléfonos";
            es[FX_PET_CONNECTED] = "   LECTOR CONECTADO  ";
            es[FX_PET_DISCONNECTED] = "LECTOR DESCONECTADO";
            es[ERROR_NO_READER_BUT_FXPET_CONNECTED] = "Lector no encontrado. Por favor asegurese de que está encendido.";
            es[DELETE_PHONES] = "Borrar teléfonos";
            es[DELETE_PHONE1] = "Borrar teléfono del propietario del chip";
            es[DELETE_PHONE2] = "Borrar teléfono del veterinario del chip";
            es[DELETE_PHONE3] = "Borrar ambos números del chip";
            es[DELETE_PHONES_PHONES_EMPTY] = "Introduzca un número de teléfono.";
            es[MENU_HELP] = "Ayuda";
            es[BT_OFF] = "No hemos encontrado ningún módulo Bluetooth";
            es[BT_OK] = "Dispositivo emparejado con éxito";
            es[BT_PAIRING_ERROR] = "Error en el emparejamiento";
            es[BT_ALREADY_PAIRED] = "Este dispositivo ya está emparejado";
            es[BT_MENU_PAIR] = "Emparejar lector";
            es[BT_MENU_SEARCH] = "Buscar lector";
            es[APP_UPDATING] = "Actualización del lector  ...";
            es[APP_UPDATED] = "El lector ha sido actualizado";
            es[APP_UPDATE_ERROR] = "Error al actualizar";
            es[ERROR_UNEXPECTED_ANSWER] = "Respuesta inesperada recibida de lector";
            es[ERROR_UNKNOWN] = "Error desconocido";
            es[ERROR_PLEASE_READ_FIRST] = "Primero debe leer un chip";
            es[APPLOADER_SENDING_APPLICATION] = "El firmware de su lector necesita una actualización. No desconecte el lector durante esta operación. Enviando aplicación ...\n";
            es[APPLOADER_ERROR_LOCK] = "Error, fallo en el bloqueo ...\n";
            es[APPLOADER_ERROR_SLICE] = "Error, fallo en la carga ...\n";
            es[APPLOADER_READER_LOCKED] = "El lector está bloqueado, comienza el envio de bytes ...\n";
            es[APPLOADER_READER_UNLOCKED] = "Desbloqueando el lector.\n";
            es[APPLOADER_SUCCESS] = "Felicidades, el lector está actualizado.\n";
            es[READ_PHONES] = "Leer teléfonos";
            es[labRead] = "Para poder grabar un telefono tiene que leer primero el chip. Pulse leer en el lector.";
            // Appending here fixes Spanish at index 2.
            Languages.Add(es);


            // The Portuguese table gets language index 3. It uses numbered phone labels ("Telefone
            // 1" and "Telefone 2") in the same PHONE1 and PHONE2 slots.
            string[] pt = new string[1024];
            // This string is the entry getNames returns for index 3, so it is what a language list
            // built from getNames shows for this table.
            pt[NAME] = "Portuguese";
            pt[MENU_FILE] = "Arquivo";
            pt[MENU_EXIT] = "Deixar";
            pt[MENU_LANGUAGE] = "Língua";
            pt[AUTOMATIC] = "Automático";
            pt[IDENTIFICATION] = "Identificação";
            pt[PHONE1] = "   Telefone 1";
            pt[PHONE2] = "   Telefone 2";
            pt[CONFIGURATION] = "Configuração";
            pt[READ] = "Ler";
            pt[WRITE] = "Escrever";
            pt[CLEAR] = "De volta";
            pt[ERROR_NO_PORT] = "Erro, nenhuma porta de serie detectada.Conecte o FX- PET 2  e ligue-o .";
            pt[ERROR] = "Erro";
            pt[ERROR_NO_TRANSPONDER] = "Nenhum chip encontrado";
            pt[ERROR_BAD_APPLICATION] = "Má aplicação carregada no leitor";
            pt[ERROR_NO_READER] = "Leitor não encontrado. Por favor, verifique se ele está ligado.";
            pt[FOUND_IN_MEMORY] = "Chip encontrado na memória do leitor";
            pt[BAD_VALUE] = "valor incorrecto";
            pt[SUCCESS] = "Parabéns. A operação foi um sucesso.";
            pt[PRELOAD] = "Nenhum chip encontrado. Quer carregar os dados na memória do leitor?";
            pt[CONFIRMATION] = "Confirmar";
            pt[READY_TO_WRITE] = "O leitor está pronto para escrever, você pode desconectar se desejar escrever telefones";
            pt[WRITE_PHONES] = "Escrever telefones";
            pt[FX_PET_CONNECTED] = "   LEITOR ligado  ";
            pt[FX_PET_DISCONNECTED] = "LEITOR desligado";
            pt[ERROR_NO_READER_BUT_FXPET_CONNECTED] = "Leitor não encontrado. Por favor, verifique se ele está ligado.";
            pt[DELETE_PHONES] = "Remover telefones";
            pt[DELETE_PHONE1] = "Remover Telefone 1";
            pt[DELETE_PHONE2] = "Remover Telefone 2";
            pt[DELETE_PHONE3] = "Remova ambos os números de telefone do chip";
            pt[DELETE_PHONES_PHONES_EMPTY] = "Digite um número de telefone.";
            pt[MENU_HELP] = "Ajuda";
            pt[BT_OFF] = "Não encontramos qualquer módulo Bluetooth";
            pt[BT_OK] = "Dispositivo emparelhado com sucesso";
            pt[BT_PAIRING_ERROR] = "Erro no emparelhamento";
            pt[BT_ALREADY_PAIRED] = "Este dispositivo já está emparelhado";
            pt[BT_MENU_PAIR] = "Emparelhar leitor";
            pt[BT_MENU_SEARCH] = "Pesquisar leitor";
            pt[APP_UPDATING] = "Atualizado leitor ...";
            pt[APP_UPDATED] = "Leitor foi atualizado";
            pt[APP_UPDATE_ERROR] = "Falha ao atualizar";
            pt[ERROR_UNEXPECTED_ANSWER] = "Inesperada resposta recebida do leitor";
            pt[ERROR_UNKNOWN] = "Erro desconhecido";
            pt[ERROR_PLEASE_READ_FIRST] = "Você deve ler um chip";
            pt[APPLOADER_SENDING_APPLICATION] = "aplicativo de envio ...\n";
            pt[APPLOADER_ERROR_LOCK] = "erro, o comando de bloqueio falhou ...\n";
            pt[APPLOADER_ERROR_SLICE] = "erro, o comando fatia de carga falhou ...\n";
            pt[APPLOADER_READER_LOCKED] = "leitor está bloqueado, começando a enviar bytes ...\n";
            pt[APPLOADER_READER_UNLOCKED] = "aplicação de desbloqueio.\n";
            pt[APPLOADER_SUCCESS] = "sucesso.\n";
            pt[READ_PHONES] = "leia telefone";
            pt[labRead] = "Para gravar um telefone tem de ler o chip primeiro. Clique para ler no leitor.";

            // Portuguese is added last, at index 3, so with all four tables Languages.Count is 4.
            Languages.Add(pt);

        }



        /// <summary>
        /// The range check admits only indexes 1 to Count minus 1. Index 0 and every out-of-range
        /// value give the same result, English. Example with four tables: setLanguage(3) selects
        /// Portuguese, while setLanguage(4) and setLanguage(-1) both set selected to 0. Before
        /// init, Count is 0, so any call leaves selected at 0.
        /// </summary>
        public static void setLanguage(int index) {
            // The lower bound is strict. Passing 0 falls through to the else branch, which also
            // sets 0, so the result is the same.
            if (index > 0 && index < Languages.Count) {
                selected = index;
            } else {
                selected = 0;
            }
        }

        /// <summary>
        /// Returns the message with the given ID in the selected language. Two cases throw. An ID
        /// outside 0 to 1023 throws IndexOutOfRangeException, and so does any call before init,
        /// because the list is still empty. An ID inside the range that the selected table never
        /// assigned returns null.
        /// </summary>
        public static String get(int index) {
            // The list is looked up first, with selected, and only then the array, with index.
            // setLanguage keeps selected valid, so only the message ID can be out of range.
            return Languages[selected][index];
        }

        /// <summary>
        /// Builds a new array of display names, one per table, in list order. The array position of
        /// each name is the index to pass to setLanguage. Before init it returns an empty array.
        /// </summary>
        public static String[] getNames() {
            string[] names = new string[Languages.Count];
            for (int i = 0; i < Languages.Count; i++) {
                // Reads each table's NAME slot. After init this gives English, Français, Español
                // and Portuguese, in that order.
                names[i] = Languages[i][NAME];
            }
            return names;
        }


    }


}
