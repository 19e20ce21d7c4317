/*
 * Builds a SQL migration step that rewrites the GUIDs of 96 article master rows from fixed old
 * values to fixed new ones. The constructor gives the base class the step's GUID, a display name
 * and the statement array from CreateStatements. CreateStatements calls AddStatement once per
 * old/new pair, in source order, and each call appends one UPDATE to a shared list. Each UPDATE
 * touches only GBArtikelstamm rows whose linked GBRechnungsmodul row carries the class name
 * 'VELVORA.GEObüro.Abrechnungsmodule.HO1308.HoaiAbrechnungsmodul', so articles of other billing
 * modules keep their GUIDs even when they hold one of the old values.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Data
{
	/// <summary>
	/// Holds no state of its own: everything it runs is fixed at construction and handed to
	/// SQLMigrationItem as an array of statements.
	/// </summary>
	internal class ChangeHoaiArtikelGuidsMigrationItem : SQLMigrationItem
	{
		/// <summary>
		/// The statement array is built as a constructor argument, so CreateStatements runs once
		/// per instance, before the base constructor body and before any migration work.
		/// </summary>
		public ChangeHoaiArtikelGuidsMigrationItem(Guid guid)
			: base(guid,
				ml.ml_string(4552, "Ändern der Hoai1308 Artikel-Guids"),
				CreateStatements())
		{
		}

		/// <summary>
		/// Returns a new array on each call, with the pairs in the order written. If a new GUID
		/// ever equalled an old GUID further down, the later update would also act on rows already
		/// changed by the earlier one, so order matters when pairs are added.
		/// </summary>
		private static string[] CreateStatements()
		{
			// Collects one SQL string per GUID pair, and the list order becomes the order of the
			// final array.
			var updates = new List<string>();

			// The first argument is the GUID to look for and the second is the GUID to write. For
			// example, a HOAI-module article with GUID 298ea07f-363d-48b1-9384-1bde55081319 gets
			// c60ccc55-f83e-4eb8-87e7-ca34cead1cea, while a row with that old GUID under any other
			// module is left as it is.
			AddStatement(updates, "298ea07f-363d-48b1-9384-1bde55081319", "c60ccc55-f83e-4eb8-87e7-ca34cead1cea");
			AddStatement(updates, "a17ce514-7d56-486e-9c2b-15ea9f44cdc1", "a714801f-4b48-4a4a-bfb5-dc5b67e1d7d4");
			AddStatement(updates, "2484f586-9a0c-4bee-aa5c-d587d495d4f4", "ac42ede8-e650-4558-ad18-3b87d04836aa");
			AddStatement(updates, "5d85505b-b3ee-4283-ac1e-b7246b9c83cb", "3023cb75-f7a6-4514-8af8-e59fda696bbd");
			AddStatement(updates, "41f2ea99-15d8-4903-ba52-c83746b7beb2", "151e3243-0ae4-4179-a212-e48582250758");
			AddStatement(updates, "b67d408e-434a-4d71-b12a-b2df38b43985", "470dd4b2-d673-46c4-9621-97ccc23c72a1");
			AddStatement(updates, "7b6b7894-a702-4cfa-b011-f11348d1fffb", "9e635016-7560-4776-aa1a-7e0061166e49");
			AddStatement(updates, "85692aa6-ab0a-41d4-b9a0-4b44fe697ad2", "fde2c382-8d67-49d2-a097-ab996b9f00ac");
			AddStatement(updates, "ca5484f1-905c-4c7a-8cb1-c72018942659", "d2db6b5d-49cf-4e99-8190-5548a6ba2be5");
			AddStatement(updates, "da3fc559-fbb5-4d3f-adb9-7d4a7597233b", "2df7c5f1-1790-460f-9849-b01e0559163b");
			AddStatement(updates, "66ee47d6-040f-419b-8e35-88d8181817e7", "5e8e8761-72e7-4b4a-a9b1-928ed8875630");
			AddStatement(updates, "42292590-a53d-406d-8140-75a8c4513f1d", "5b1be352-d442-4bc0-8fe7-23f345174f4d");
			AddStatement(updates, "fa130947-d839-4a70-9a64-d2378a8a6431", "b07abcfe-e3a4-4a73-b3da-efe3717386be");
			AddStatement(updates, "5d44225f-9022-4a0d-98b6-01a98bef8ded", "081b1a8e-8051-4903-bf17-ee9255737add");
			AddStatement(updates, "91b12cd1-7fcb-47a4-a6c9-3dafb80afc31", "8b4427f5-33b1-4722-afc3-d3bf37539064");
			AddStatement(updates, "707ae4c8-c382-4903-a2a0-508613b8562c", "fd9c3ca9-7d95-4c00-bd98-e8835592e632");
			AddStatement(updates, "59664879-3d09-4b91-bd84-9d9e22be31f4", "ab08cb89-a1f4-4183-b3b1-8472ac91f180");
			AddStatement(updates, "f9b8971d-13bf-4d1a-a4ab-d205b1c13959", "61cfbfcc-56c9-4e03-b8f8-2a7ddbc334dd");
			AddStatement(updates, "119afd3a-ef9c-400b-9f16-a7cb5ec865a3", "f17f5e5e-01d7-455b-a6cd-283124e49f19");
			AddStatement(updates, "e088c81e-a809-409c-81f3-6b53a7b34e7b", "663c4a80-691c-44d5-818f-4472fe4d3b29");
			AddStatement(updates, "43fe1fe3-8a46-478f-a557-94b10cb50da8", "7543f2fd-1f79-4788-8ca5-ac8ddb3e4060");
			AddStatement(updates, "ccaec85a-aab6-48d8-8422-be58050e13c3", "d67e84a7-22e6-4341-ad64-f8b8cf351fa6");
			AddStatement(updates, "a3d69dbc-f843-4b02-8b48-f549e07fe967", "11e337de-41fb-4f92-bca5-e06b3e5410f2");
			AddStatement(updates, "11c5eab7-dde7-4983-b141-0d3a78e9d2ae", "857aff3e-794a-41df-b661-87e976085a87");
			AddStatement(updates, "8823541e-7003-4c86-8acf-9df4e94e255e", "29b141f3-7a12-479e-abf0-b4ad177705c4");
			AddStatement(updates, "623290fa-ea32-454b-a8b9-45a9ee134fc7", "1fdf01e1-2449-429f-a57a-88cac47a13c2");
			AddStatement(updates, "08a42241-5435-4690-9f5d-e456d9d5d96e", "790e136f-6490-44b7-9f4d-1ccbcf81bd71");
			AddStatement(updates, "71e92464-ad04-402b-bcca-3df8434f6d93", "d32176ee-6033-47a8-8c93-4ec5ae9b0766");
			AddStatement(updates, "e8d738fe-a33e-41e9-bf0d-d8302d27f9ed", "d5e6a644-ff6d-421c-8429-c06e0a38b977");
			AddStatement(updates, "548d3355-bb4a-40fd-a704-9b47bc7afe2b", "29cea201-6b99-4b39-9f9f-ee2ca9979ecc");
			AddStatement(updates, "e0ba614d-f0c9-4eae-88fd-60c78be94428", "8af67ebf-6a63-4264-b80c-11349c4c86b4");
			AddStatement(updates, "60914759-a5a9-4cde-a486-1e06fa50c029", "720a1080-7023-451b-9f25-3d84121f8eaf");
			AddStatement(updates, "b65e7a40-a0fe-4e49-a1f8-5a7e71349fe9", "90e649cf-ec1f-48af-bc41-743bf19fac4f");
			AddStatement(updates, "02259ac9-ffee-4736-8039-776ccb5f032e", "29c0414e-f1b0-4c7e-90af-bd3ade1b403f");
			AddStatement(updates, "0873c434-975d-4f4a-b6e0-c5a54da23f43", "a7890b0f-cd54-41e2-adef-e41b6b0c2780");
			AddStatement(updates, "3fc824cf-41c0-4b85-9f77-47e064e5820b", "ee33df7b-ece4-4637-9e4e-056e6a7f0732");
			AddStatement(updates, "7714516a-4d44-4547-a2e9-6612c7a76bc6", "031f7b1c-9f0b-4dad-9b27-c4f18863436d");
			AddStatement(updates, "d8a88136-883f-461a-9da0-325414bdc850", "a13a4ce0-6b2a-4758-bc56-0a7b566ef46e");
			AddStatement(updates, "78a9ec68-bcb4-4b61-a8ba-502a03540aa1", "f08ff987-0d1c-40cd-82a4-b1a613daa2a3");
			AddStatement(updates, "5c8d7962-ac65-40fd-8b86-f03f7b2245b1", "20e28b69-2dc0-4238-bd8e-41d953dac47c");
			AddStatement(updates, "5603fe39-e354-4732-8a26-843f8510d26b", "e313b6de-f2dc-4766-9022-0b357765667e");
			AddStatement(updates, "ec7212c1-1e8f-4ac8-b147-32c84c3d23d8", "0102a555-28b9-46cd-97ad-857a25531062");
			AddStatement(updates, "2797cc02-06b5-4ec5-a438-9c572209e0c0", "11184595-3d36-499c-b9d2-db27e5c9432c");
			AddStatement(updates, "af0da1b6-ec6e-4546-bfe1-09d4bfad8344", "d2c31237-5cad-40cb-9e06-e8d8a8c25cd2");
			AddStatement(updates, "d141316c-3b82-469a-8956-459f1fdf3d66", "d2f22fa4-e1f3-4fd1-b6f3-efdf5a85fd4f");
			AddStatement(updates, "70ee5a1c-4089-4d25-8226-67ea0f32ebc1", "f399eb90-1fe6-4e3c-8c95-80b9bf528454");
			AddStatement(updates, "e53687d9-3f56-4c02-8181-4c6b9c8f2258", "741dfbd3-be8e-43d3-8783-9b32774b5084");
			AddStatement(updates, "c7664d2f-40a7-4523-9f77-ce642ef6941a", "7b212f27-403c-406f-b739-2fa774df0274");
			AddStatement(updates, "96b8c3b8-633c-47e6-b04b-9023af90c223", "49a643e0-0a93-4ed8-8da5-45f55cb4813e");
			AddStatement(updates, "edb0875b-e213-4f77-a5c1-51cff37cff58", "82c48efe-bbbd-4adc-ab7b-85eca16b8b2b");
			AddStatement(updates, "f9c4ed13-9c7f-4bfc-837d-0f102dc1c482", "a7efd557-a4ed-4dae-8723-9bc8dce0afc7");
			AddStatement(updates, "e2a78122-9578-4c46-9e4e-290c2f2792ac", "b2730425-b3a8-4b87-9e42-d656d80312cc");
			AddStatement(updates, "5576b070-93b5-4541-b826-92f63e2a91de", "caec66c8-ab7b-4f30-8aae-0d045e767a67");
			AddStatement(updates, "2ae6463b-398a-4a83-a4a6-c0e9f02aa9e7", "7d85311e-7e43-4957-882b-a7800007441c");
			AddStatement(updates, "b09e77f6-0302-458a-8dc1-090c213af043", "08897e7d-878e-42b9-8d65-2c2398999be1");
			AddStatement(updates, "2728b56b-0574-4c6b-ac00-f29b007f34f5", "42cac310-7711-4978-9074-9bff5867baeb");
			AddStatement(updates, "a534b101-fd74-4d9b-81f1-8f58b4739f6b", "3d040e6b-dbea-4cdc-b716-72b183aff7c6");
			AddStatement(updates, "70384b82-582c-40ff-a0dd-556f63c2470e", "0c67f354-b2f6-453e-b139-c8bf7d53e567");
			AddStatement(updates, "6b522ebe-bd56-4e6f-9ade-a18a41ca3f8e", "d9bb55b5-6db0-454a-8107-d38769c763f5");
			AddStatement(updates, "e4e1dbe9-87f0-4082-a0a0-fa39f45d5661", "44fcbce9-0b6a-4b3e-b05d-464b79ffc4ac");
			AddStatement(updates, "a6457199-9d73-4681-a1d3-54bbcce07345", "2ea3e77f-85d1-4ba2-8fcc-30c8482c1022");
			AddStatement(updates, "0d66c1d5-2004-491b-9aec-ed5a08f46520", "ad871988-e450-4e74-9d30-b34816c4d69d");
			AddStatement(updates, "6a0d3196-a3e8-43e8-88dc-5da53a5bc2c8", "3bce1f9b-dff7-4aa1-8de3-b71b36a82f30");
			AddStatement(updates, "4770841e-edef-432f-b37f-160e4bf0932c", "e98b6f46-2596-4cc4-bc21-9004ff14eb16");
			AddStatement(updates, "c8ab6e17-9965-4133-acec-5d67798bf926", "d97c8c3d-a111-4af2-b862-ca6899d6b1a9");
			AddStatement(updates, "db196c85-a9e0-4257-952e-28372337e429", "79c9279b-5ce5-43b4-9202-817740e17c25");
			AddStatement(updates, "37155bbb-82e6-42de-a8c0-5123db3aef36", "276988b9-55a3-47c0-9c77-96be6ad2a082");
			AddStatement(updates, "fb05a62c-d27f-4586-9aaf-32281e69ed5a", "4d77482e-2e0d-4c87-a7ec-0ce37550ed05");
			AddStatement(updates, "d28f1361-da3a-4706-8152-d893145bdf98", "33c858eb-25cb-4681-a9d5-5f33eb08b414");
			AddStatement(updates, "a184e524-5d58-4571-b56c-f57431a3b6c4", "4d377dd4-15b7-48d7-b884-f26bf8a8c4c7");
			AddStatement(updates, "4eab84a2-15f2-437b-b5de-15278c825381", "1b51c446-6647-404a-abbb-76f70efd6db2");
			AddStatement(updates, "6ff8d3c3-076d-4ce1-861f-fd40586e7f0f", "b9c0e560-56e7-40fd-81e8-484ba7ab207c");
			AddStatement(updates, "9bf9897a-417c-4ca7-ba10-704782d14e1a", "2178e198-6fe6-4eb1-b7fc-978d71423382");
			AddStatement(updates, "b65884e7-2645-428e-b7f6-29277fa60ab8", "b22d50fa-0c78-4fc3-bdc4-62b39bbd42c7");
			AddStatement(updates, "b698e40d-e5dd-4f1e-a546-bc5dc080d9b2", "1c7ff12d-df05-483f-8007-91acef1a29e3");
			AddStatement(updates, "a65876f4-8b8e-4270-9ba2-2aec17eacb12", "03554261-971d-4c7d-959e-acf738c34cab");
			AddStatement(updates, "200327ee-506b-4d75-8498-7ddde6c1ddad", "df94db7f-258c-4e9b-ad2f-33b05073edc0");
			AddStatement(updates, "15873a01-dad8-4f7c-bcdc-d91ccc0ed2f7", "d336e411-8a7b-45e2-864c-2266007f2936");
			AddStatement(updates, "b627c9a5-dc29-4eef-9097-e2674e9c2e43", "710c15d3-ac31-45ed-93cf-93a899a1c426");
			AddStatement(updates, "8a34721d-a990-4371-a654-5a00d4329d3c", "bc123775-38b9-4a1e-88a8-9155732786b1");
			AddStatement(updates, "1b958aa1-c4c1-4757-b0d4-305454761cad", "174a7249-bdaf-4218-9e5c-8a46ae58da17");
			AddStatement(updates, "aa10656d-cf75-4b71-b585-2fee2697ebe5", "bfcece41-7013-48ac-bb99-316fd3641257");
			AddStatement(updates, "3dedc74f-a463-4bac-9bd9-fc72e8e5b210", "4e94f7df-99bd-4791-9dda-278f245921a1");
			AddStatement(updates, "c4e54c18-329d-4731-87bc-232c787d8380", "aa6e01ee-38d3-4712-8326-539f96b36168");
			AddStatement(updates, "cedf157d-6ae4-442e-8d48-b6eabb21c9a8", "837d83e8-da1c-4ded-9a05-dc996aa24fed");
			AddStatement(updates, "6aec343b-2d81-47a0-a158-4210e7565979", "69d9b892-8fcd-4691-b41e-00b77e52ca43");
			AddStatement(updates, "52502dda-1ae6-46a8-b43d-717d3fc877b9", "3310a41f-198b-4e16-8938-e33dcf0eaea5");
			AddStatement(updates, "0098903b-7470-467f-9c31-10c5a6664793", "41b92ac7-18a2-443d-bd14-85930773ec7e");
			AddStatement(updates, "95a3634c-cdb4-4e7b-a335-309632bd00d7", "485ca016-b2d2-4ca0-a6ca-e0e526147430");
			AddStatement(updates, "1302f0d0-f961-4c4e-8888-e22e1ab3c416", "286d73db-75a0-4fa0-932c-78feda178e18");
			AddStatement(updates, "15115af6-6db2-43d3-a524-cff616fcb518", "22f2bfb4-b8cd-496d-8aad-9a1781a9037f");
			AddStatement(updates, "6a5e050a-d9aa-4fe7-be21-b3c376f9301e", "96c97438-4266-4fc5-9dd3-6c08decd1e96");
			AddStatement(updates, "9b72ac35-b657-4bae-a2c3-b829d41f364e", "0fed115b-3268-43ea-a4a3-3ea58fb60d6f");
			AddStatement(updates, "690dd627-c392-4e39-aa2d-c9fbac3a13c1", "4785a8f7-7541-43a2-891a-46e4759073d1");
			AddStatement(updates, "89041362-82a9-427a-9436-6c89d3a1b3df", "bfea4516-5bab-4487-bf3a-94c4cf050ec7");
			// This is the last of 96 pairs; adding a pair means adding one more call with the old
			// GUID first.
			AddStatement(updates, "cc64eee3-324d-4903-9324-e4d024df119f", "368ea7c0-2fcb-4a60-9939-8ad2636067c6");

			// ToArray copies the list, so the base class receives a fixed array of 96 UPDATE
			// statements.
			return updates.ToArray();
		}

		/// <summary>
		/// Builds one T-SQL UPDATE with FROM and JOIN for a single pair and appends it to
		/// sqlStatements. Both GUID strings are inserted verbatim between single quotes, so they
		/// must be plain GUID text without quote characters, like the constants above.
		/// </summary>
		private static void AddStatement(List<string> sqlStatements, string originGuid, string newGuid)
		{
			// The inner join limits the update to articles whose #Rechnungsmodul column points at
			// an existing GBRechnungsmodul row with the HOAI class name. An article with no module
			// row, or with the old GUID under another module, is not changed. Running the
			// statement a second time finds no row with the old GUID and changes nothing, unless
			// that GUID has been written again in the meantime.
			var sqlStatement =
				$@"
					UPDATE GBArtikelstamm
					SET GBArtikelstamm.GUID = '{newGuid}'
					FROM GBArtikelstamm
					inner join GBRechnungsmodul on GBartikelstamm.#Rechnungsmodul = GBRechnungsmodul.ID
					WHERE GBArtikelstamm.GUID = '{originGuid}'
					AND GBRechnungsmodul._Klassenname = 'VELVORA.GEObüro.Abrechnungsmodule.HO1308.HoaiAbrechnungsmodul'
				";

			// Appending keeps the caller's order.
			sqlStatements.Add(sqlStatement);
		}
	}
}
