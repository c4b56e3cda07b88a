/*
 * Translates the library's fixed English interface texts (button captions, dialog labels, option
 * names and status messages) into six other languages by looking each one up in a static table
 * keyed by its exact English wording. Each table entry holds one translation per language, in the
 * column order given above it. Get chooses the column from the LanguageType value. It hands back
 * the English text unchanged whenever English is asked for, the text is null or the table has no
 * entry for it. Callers therefore always get a displayable string and never an error for a missing
 * entry.
 */
using System.Collections.Generic;

namespace Zallavio.RapidSpell.Wpf.Localization
{
    /// <summary>
    /// The library's user interface texts in the languages of LanguageType, looked up by their
    /// English text.
    /// </summary>
    public static class CultureText
    {
        // Columns: Dutch, French, German, Italian, Portuguese, Spanish.
        private static readonly Dictionary<string, string[]> Texts = new Dictionary<string, string[]>
        {
            { "&Ignore", new[] { "&Negeren", "&Ignorer", "&Ignorieren", "&Ignora", "&Ignorar", "&Omitir" } },
            { "Ignore", new[] { "Negeren", "Ignorer", "Ignorieren", "Ignora", "Ignorar", "Omitir" } },
            { "Ignore &All", new[] { "&Alles negeren", "Ignorer &tout", "&Alle ignorieren", "Ignora &tutto", "Ignorar &tudo", "Omitir &todas" } },
            { "Ignore All", new[] { "Alles negeren", "Ignorer tout", "Alle ignorieren", "Ignora tutto", "Ignorar tudo", "Omitir todas" } },
            { "A&dd", new[] { "&Toevoegen", "A&jouter", "&Hinzufügen", "A&ggiungi", "A&dicionar", "A&gregar" } },
            { "Add", new[] { "Toevoegen", "Ajouter", "Hinzufügen", "Aggiungi", "Adicionar", "Agregar" } },
            { "&Change", new[] { "&Wijzigen", "&Modifier", "Ä&ndern", "&Cambia", "&Alterar", "&Cambiar" } },
            { "Chan&ge All", new[] { "Alles w&ijzigen", "Modifier t&out", "Alle ä&ndern", "Cambia t&utto", "Alterar t&udo", "Cambiar t&odas" } },
            { "Canc&el", new[] { "&Annuleren", "&Annuler", "Abb&rechen", "&Annulla", "Canc&elar", "Canc&elar" } },
            { "Cancel", new[] { "Annuleren", "Annuler", "Abbrechen", "Annulla", "Cancelar", "Cancelar" } },
            { "&Resume", new[] { "&Hervatten", "&Reprendre", "&Fortsetzen", "&Riprendi", "&Retomar", "&Reanudar" } },
            { "OK", new[] { "OK", "OK", "OK", "OK", "OK", "Aceptar" } },
            { "Delete", new[] { "Verwijderen", "Supprimer", "Löschen", "Elimina", "Excluir", "Eliminar" } },
            { "Undo", new[] { "Ongedaan maken", "Annuler la modification", "Rückgängig", "Annulla modifica", "Desfazer", "Deshacer" } },
            { "Options...", new[] { "Opties...", "Options...", "Optionen...", "Opzioni...", "Opções...", "Opciones..." } },
            { "Spelling", new[] { "Spelling", "Orthographe", "Rechtschreibung", "Ortografia", "Ortografia", "Ortografía" } },
            { "Not In Dictionary:", new[] { "Niet in woordenboek:", "Absent du dictionnaire :", "Nicht im Wörterbuch:", "Non nel dizionario:", "Não consta no dicionário:", "No está en el diccionario:" } },
            { "In Dictionary:", new[] { "In woordenboek:", "Dans le dictionnaire :", "Im Wörterbuch:", "Nel dizionario:", "No dicionário:", "En el diccionario:" } },
            { "Suggestions:", new[] { "Suggesties:", "Suggestions :", "Vorschläge:", "Suggerimenti:", "Sugestões:", "Sugerencias:" } },
            { "Find Suggestions?", new[] { "Suggesties zoeken?", "Chercher des suggestions ?", "Vorschläge suchen?", "Cercare suggerimenti?", "Procurar sugestões?", "¿Buscar sugerencias?" } },
            { "Finding Suggestions...", new[] { "Suggesties zoeken...", "Recherche de suggestions...", "Vorschläge werden gesucht...", "Ricerca suggerimenti...", "Procurando sugestões...", "Buscando sugerencias..." } },
            { "No Suggestions.", new[] { "Geen suggesties.", "Aucune suggestion.", "Keine Vorschläge.", "Nessun suggerimento.", "Nenhuma sugestão.", "No hay sugerencias." } },
            { "Remove duplicate word", new[] { "Dubbel woord verwijderen", "Supprimer le mot répété", "Doppeltes Wort entfernen", "Rimuovi parola ripetuta", "Remover palavra repetida", "Eliminar palabra repetida" } },
            { "Checking Document...", new[] { "Document controleren...", "Vérification du document...", "Dokument wird geprüft...", "Controllo del documento...", "Verificando o documento...", "Revisando el documento..." } },
            { "The spelling check is complete.", new[] { "De spellingcontrole is voltooid.", "La vérification orthographique est terminée.", "Die Rechtschreibprüfung ist abgeschlossen.", "Il controllo ortografico è completato.", "A verificação ortográfica está concluída.", "La revisión ortográfica ha finalizado." } },
            { "Finished Checking Selection", new[] { "Selectie gecontroleerd", "Vérification de la sélection terminée", "Markierung geprüft", "Controllo della selezione completato", "Verificação da seleção concluída", "Revisión de la selección finalizada" } },
            { "Finished checking selection, would you like to check the rest of the text?", new[] { "De selectie is gecontroleerd. Wilt u de rest van de tekst controleren?", "La sélection a été vérifiée. Voulez-vous vérifier le reste du texte ?", "Die Markierung wurde geprüft. Möchten Sie den restlichen Text prüfen?", "La selezione è stata controllata. Controllare il resto del testo?", "A seleção foi verificada. Deseja verificar o restante do texto?", "Se ha revisado la selección. ¿Desea revisar el resto del texto?" } },
            { "Loading Dictionary...", new[] { "Woordenboek laden...", "Chargement du dictionnaire...", "Wörterbuch wird geladen...", "Caricamento del dizionario...", "Carregando o dicionário...", "Cargando el diccionario..." } },
            { "Check spelling as you type", new[] { "Spelling controleren tijdens typen", "Vérifier l'orthographe pendant la frappe", "Rechtschreibung während der Eingabe prüfen", "Controlla l'ortografia durante la digitazione", "Verificar ortografia ao digitar", "Revisar ortografía mientras escribe" } },
            { "Always suggest corrections", new[] { "Altijd verbeteringen voorstellen", "Toujours suggérer des corrections", "Immer Korrekturen vorschlagen", "Suggerisci sempre correzioni", "Sempre sugerir correções", "Sugerir siempre correcciones" } },
            { "Ignore internet addresses and emails", new[] { "Internetadressen en e-mails negeren", "Ignorer les adresses Internet et e-mail", "Internet- und E-Mail-Adressen ignorieren", "Ignora indirizzi Internet e e-mail", "Ignorar endereços de Internet e e-mails", "Omitir direcciones de Internet y correos" } },
            { "Ignore words with numbers", new[] { "Woorden met cijfers negeren", "Ignorer les mots contenant des chiffres", "Wörter mit Zahlen ignorieren", "Ignora parole con numeri", "Ignorar palavras com números", "Omitir palabras con números" } },
            { "Ignore words in UPPERCASE", new[] { "Woorden in HOOFDLETTERS negeren", "Ignorer les mots en MAJUSCULES", "Wörter in GROSSBUCHSTABEN ignorieren", "Ignora parole in MAIUSCOLO", "Ignorar palavras em MAIÚSCULAS", "Omitir palabras en MAYÚSCULAS" } },
            { "Suggest from main dictionary only", new[] { "Alleen suggesties uit hoofdwoordenboek", "Suggérer uniquement à partir du dictionnaire principal", "Nur aus Hauptwörterbuch vorschlagen", "Suggerisci solo dal dizionario principale", "Sugerir somente do dicionário principal", "Sugerir solo del diccionario principal" } },
            { "Ignore improper case (eg. \"australia\", \"tABle\")", new[] { "Onjuist hoofdlettergebruik negeren (bijv. \"australia\", \"tABle\")", "Ignorer la casse incorrecte (ex. \"australia\", \"tABle\")", "Falsche Groß-/Kleinschreibung ignorieren (z. B. \"australia\", \"tABle\")", "Ignora maiuscole errate (es. \"australia\", \"tABle\")", "Ignorar maiúsculas incorretas (ex. \"australia\", \"tABle\")", "Omitir mayúsculas incorrectas (p. ej. \"australia\", \"tABle\")" } },
            { "Basic Settings", new[] { "Basisinstellingen", "Paramètres de base", "Grundeinstellungen", "Impostazioni di base", "Configurações básicas", "Configuración básica" } },
            { "Advanced Settings", new[] { "Geavanceerde instellingen", "Paramètres avancés", "Erweiterte Einstellungen", "Impostazioni avanzate", "Configurações avançadas", "Configuración avanzada" } },
            { "Recheck Text", new[] { "Tekst opnieuw controleren", "Revérifier le texte", "Text erneut prüfen", "Ricontrolla il testo", "Verificar o texto novamente", "Volver a revisar el texto" } },
            { "User Dictionary...", new[] { "Gebruikerswoordenboek...", "Dictionnaire personnel...", "Benutzerwörterbuch...", "Dizionario utente...", "Dicionário do usuário...", "Diccionario del usuario..." } },
            { "User Dictionary", new[] { "Gebruikerswoordenboek", "Dictionnaire personnel", "Benutzerwörterbuch", "Dizionario utente", "Dicionário do usuário", "Diccionario del usuario" } },
            { "User Dictionary Contents", new[] { "Inhoud gebruikerswoordenboek", "Contenu du dictionnaire personnel", "Inhalt des Benutzerwörterbuchs", "Contenuto del dizionario utente", "Conteúdo do dicionário do usuário", "Contenido del diccionario del usuario" } },
            { "Word:", new[] { "Woord:", "Mot :", "Wort:", "Parola:", "Palavra:", "Palabra:" } },
            { "Dictionary:", new[] { "Woordenboek:", "Dictionnaire :", "Wörterbuch:", "Dizionario:", "Dicionário:", "Diccionario:" } },
        };

        /// <summary>
        /// englishText in language; English, and any text not in the table, come back as given.
        /// </summary>
        public static string Get(string englishText, LanguageType language)
        {
            // Filled by TryGetValue only when an entry exists. It then holds one row of six
            // strings, such as the "Add" row with Toevoegen, Ajouter, Hinzufügen, Aggiungi,
            // Adicionar and Agregar.
            string[] translations;
            // The null test has to come before TryGetValue, because a Dictionary throws
            // ArgumentNullException for a null key; a null text instead comes straight back as
            // null. Keys match with the dictionary's default ordinal, case-sensitive comparer, so
            // "&Ignore" and "Ignore" are separate rows, and "ignore", "Ignore " or "Options..."
            // written with a single ellipsis character finds nothing and returns as given. The
            // ENGLISH test is checked first, so English never touches the table at all.
            if (language == LanguageType.ENGLISH || englishText == null || !Texts.TryGetValue(englishText, out translations))
                return englishText;
            // The column is the language's numeric value minus one, since English has no column
            // and is answered above. A language whose value is 1 reads the first column (Dutch by
            // the comment on the table), and 6 reads the sixth (Spanish). For "Cancel", a value of
            // 3 gives index 2, "Abbrechen". Every row holds exactly six strings, so only values 1
            // through 6 have a column. A language added to LanguageType needs a new column in
            // every row in the same position.
            return translations[(int)language - 1];
        }
    }
}
